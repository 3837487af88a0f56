using UnityEngine;

/// <summary>
/// Drives one paddle each physics step, from touches for the player or by chasing the ball for the
/// bot.
/// </summary>
public class PaddleController : MonoBehaviour
{
    public Rigidbody rigid;

    Vector3 startingPosition;

    public Entity currentEntity;

    public PaddlePosition paddlePosition;

    [HideInInspector]
    public float IADifficultyMultiplier;

    float returningOffset = 0.5f;

    bool AIreturning;

    float paddleBaseSpeed = 30;
    float paddleMaxAcceleration = 50;

    bool grabbed;
    int currentTouchID = -256;

    void Start()
    {
        startingPosition = transform.position;
    }

    void FixedUpdate()
    {
        if (MatchManager.instance.matchStatus != MatchManager.MatchStatus.game) { return; }

        if(currentEntity == Entity.player) { PlayerMovePaddle(); }
        else { AIMovePaddle(); }
    }

    void AIMovePaddle()
    {
        Vector3 target = new Vector3();

        // At ball z exactly 0 the top bot follows the ball and the bottom bot heads home, so only
        // one chases it.
        if (paddlePosition == PaddlePosition.top)
        {
            //caso a bola esteja no lado de baixo a paddle do AI volta para a posição inicial, senão acompanha a bola dentro do field
            if (BallPhysics.instance.transform.position.z < 0)
            {
                target = getOutFieldTarget();
            }
            else
            {
                target = getInFieldTarget();
            }
        }
        else
        {
            //caso a bola esteja no lado de cima a paddle do AI volta para a posição inicial, senão acompanha a bola dentro do field
            if (BallPhysics.instance.transform.position.z >= 0)
            {
                target = getOutFieldTarget();
            }
            else
            {
                target = getInFieldTarget();
            }
        }

        // A default Touch has fingerId 0, which takes the free paddle (-256) on the bot's first
        // move, so the bot passes the finger check in MovePaddle.
        MovePaddle(target, new Touch());
    }

    Vector3 getInFieldTarget()
    {
        Vector3 target = new Vector3();
        //is moving
        AIreturning = false;

        target.x = BallPhysics.instance.transform.position.x + 0.2f;
        target.z = BallPhysics.instance.transform.position.z;
        target.y = startingPosition.y;

        return target;
    }

    Vector3 getOutFieldTarget()
    {
        Vector3 target = new Vector3();
        //is returning
        AIreturning = true;

        target.x = startingPosition.x;
        target.z = startingPosition.z;
        target.y = startingPosition.y;

        return target;
    }

    void PlayerMovePaddle()
    {
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase != TouchPhase.Ended)
            {
                //o alvo deve ser um ponto na tela convertido para world position, no caso da classe touch ele é uma posição 2d
                Vector3 target = Camera.main.ScreenToWorldPoint(touch.position);

                MovePaddle(target, touch);
            }
            else if (touch.fingerId == currentTouchID)
            {
                //removido o fingerid da lista de input
                currentTouchID = -256;
                // -256 means no finger owns the paddle, so the next touch in this half can take
                // it.
                grabbed = false;

                //zerado o rigidbody
                rigid.velocity = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// responsavel por mover a paddle de acordo com um vetor alvo
    /// </summary>
    /// <param name="targetPosition"></param>
    void MovePaddle(Vector3 targetPosition, Touch touchpoint)
    {
        // Touches in the other half are ignored until a finger grabs the paddle; a held finger can
        // then cross the line and is clamped.
        if (!checkIfInputInCorrectField(targetPosition)) { if (!grabbed) { return; } }

        if (touchpoint.fingerId != currentTouchID && currentTouchID != -256) { return; } //verifica se o fingerID é o mesmo, para assim garantir multitouch

        //adicionado o fingerid na lista de input
        currentTouchID = touchpoint.fingerId;
        grabbed = true;


        //caso exista uma input de fora da area de uso vamos desconsidera-la
        targetPosition = clampTargetZ(targetPosition);

        // Keeps the paddle at its starting height on the table plane.
        targetPosition.y = startingPosition.y;

        Vector3 dir = targetPosition - transform.position; //determina a direção
        // Speed grows with distance: 1 unit away gives 30, 2 units gives 60, capped to 50 below.
        Vector3 finalVelocity = dir * paddleBaseSpeed; //determinar a velocidade, caso mais para longe do alvo mais rapido

        if (finalVelocity.magnitude > paddleMaxAcceleration) //caso a aceleração não passe da aceleração maxima
            finalVelocity = finalVelocity.normalized * paddleMaxAcceleration;

        // Only the player is capped; the bot gets e.g. 30 at multiplier 1 and 1 unit, or 15 when
        // returning.
        if (currentEntity == Entity.player)
        {
            rigid.velocity = finalVelocity;
        }
        else
        {
            //caso não esteja voltando em direção a posição original continue com velocidade proporcional a dificuldade
            if(!AIreturning)
                rigid.velocity = dir * (paddleBaseSpeed * IADifficultyMultiplier);
            else //caso sue alvo seja fora do campo a IA se move numa velocidade levemente reduzida para ficar natural
                rigid.velocity = dir * ((paddleBaseSpeed * IADifficultyMultiplier) * returningOffset);
        }
    }

    /// <summary>
    /// funciona para limitar o alcanca da paddle para apenas o campo do jogador atual
    /// </summary>
    /// <param name="targetPosition"></param>
    /// <returns></returns>
    Vector3 clampTargetZ(Vector3 targetPosition)
    {
        switch (paddlePosition)
        {
            case PaddlePosition.bottom:
                // z = 0 is allowed for both halves, so both paddles can reach the centre line.
                targetPosition.z = Mathf.Clamp(targetPosition.z, -100, 0);
                break;
            case PaddlePosition.top:
                targetPosition.z = Mathf.Clamp(targetPosition.z, 0, 100);
                break;
            default:
                break;
        }

        return targetPosition;
    }

    /// <summary>
    /// Determina se a paddle ja chegou num raio proximo do alvo, assim impedindo a paddle de super deslizar pelo vetor e ficar umas posições a mais alem do cursor em ultimo caso
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    bool checkRequiredDistance(Vector3 target)
    {
        target.y = 0;
        Vector3 paddlePos = transform.position; //criado um vetor paddle raw, pois elas não possuem valor Y mas é importante de verificat o eixo para não dar erro.
        paddlePos.y = 0;

        float requiredDistance = 1;

        if (Vector3.Distance(paddlePos, target) > requiredDistance)
            return false;

        return true;
    }

    bool checkIfInputInCorrectField(Vector3 target)
    {
        target.y = 0;

        // A target at z exactly 0 counts as inside either half.
        if (target.z > 0)
            if (paddlePosition == PaddlePosition.bottom)
                return false;

        if (target.z < 0)
            if (paddlePosition == PaddlePosition.top)
                return false;

        return true;
    }

    public enum PaddlePosition
    {
        bottom,
        top
    }

    public enum Entity
    {
        player,
        bot
    }
}
