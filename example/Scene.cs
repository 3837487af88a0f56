// The match scene, built in code as a scene file would build it; the art is blank placeholder sprites.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds every object of the match through Add, each on its own GameObject. Engine.Clear runs
/// first, so objects of an earlier Scene are marked destroyed and compare equal to null.
/// </summary>
public class Scene
{
    public readonly MatchManager match;
    public readonly BallPhysics ball;
    public readonly SpriteRenderer ballSprite;
    public readonly ShopHandler shop;
    public readonly ShopItem[] items;
    public readonly PaddleController bot, player;
    public readonly InGameGUI gui;
    public readonly GameObject timed;

    /// <summary>
    /// Loads the scene in place of any earlier one.
    /// </summary>
    public Scene()
    {
        Engine.Clear();
        // The camera sits at the origin with scale 0.01 and 1000 by 2000 pixels, so screen (800,
        // 200) maps to world x 3, z -8.
        Add<Camera>();
        match = Add<MatchManager>();
        match.matchStatus = MatchManager.MatchStatus.game;
        ball = Add<BallPhysics>();
        ballSprite = ball.gameObject.AddComponent<SpriteRenderer>();
        ballSprite.sprite = new Sprite { name = "plain" };
        ball.gameObject.AddComponent<GetBallFromShop>().sprite = ballSprite;
        shop = Add<ShopHandler>();
        // Index 0 is white, 1 red and 2 gold; the shop command and the tests choose by these
        // indexes.
        items = new[] { "white", "red", "gold" }.Select(name =>
        {
            ShopItem item = Add<ShopItem>();
            item.sprite = item.gameObject.AddComponent<SpriteRenderer>();
            item.sprite.sprite = new Sprite { name = name };
            return item;
        }).ToArray();
        bot = Paddle(PaddleController.Entity.bot, PaddleController.PaddlePosition.top, 6);
        player = Paddle(PaddleController.Entity.player, PaddleController.PaddlePosition.bottom, -6);
        gui = Add<InGameGUI>();
        gui.topScoreText = Add<Text>();
        gui.bottomScoreText = Add<Text>();
        timed = Add<SelfDestroy>().gameObject;
    }

    /// <summary>
    /// Each call makes a fresh GameObject at (0, 0, z), and adding the component runs its Awake at
    /// once.
    /// </summary>
    static T Add<T>(float z = 0) where T : Component, new()
    {
        GameObject go = new GameObject();
        go.transform.position = new Vector3(0, 0, z);
        return go.AddComponent<T>();
    }

    static PaddleController Paddle(PaddleController.Entity entity, PaddleController.PaddlePosition side, float z)
    {
        PaddleController paddle = Add<PaddleController>(z);
        // The engine moves the paddle by this body's velocity times 0.02 each frame.
        paddle.rigid = paddle.gameObject.AddComponent<Rigidbody>();
        paddle.currentEntity = entity;
        paddle.paddlePosition = side;
        paddle.IADifficultyMultiplier = 1;
        return paddle;
    }
}
