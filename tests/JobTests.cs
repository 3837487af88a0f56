/*
 * Drives the scripts through Engine.Step and checks the ball sprite against the shop choice, the
 * score texts against the points, paddle movement from touches and from the ball, and the timed
 * object's removal. The Scene field is built before the constructor body runs. The constructor
 * then empties the static Input.touches, so no fingers carry over from an earlier test. Positions
 * are compared within 0.05 on x and z.
 */
using UnityEngine;
using Xunit;

// Each test loads the example's scene anew; the stand-in's loop is shared, so they run one at a time.
public class JobTests
{
    readonly Scene scene = new Scene();

    public JobTests()
    {
        Input.touches = new Touch[0];
    }

    // A finger on the screen point above world x, z (camera at the origin, 100 pixels a unit).
    static Touch Finger(int id, float x, float z, TouchPhase phase = TouchPhase.Moved) =>
        new Touch { fingerId = id, position = new Vector2(500 + 100 * x, 1000 + 100 * z), phase = phase };

    static void AssertAt(float x, float z, Vector3 actual)
    {
        Assert.Equal(x, actual.x, 0.05f);
        Assert.Equal(z, actual.z, 0.05f);
    }

    [Fact]
    public void BallShowsTheChosenShopItem()
    {
        scene.shop.shopItemToUse = scene.items[1];
        Engine.Step();
        Assert.Equal("red", scene.ballSprite.sprite.name);
        scene.shop.shopItemToUse = scene.items[2];
        Engine.Step();
        Assert.Equal("gold", scene.ballSprite.sprite.name);
    }

    [Fact]
    public void BallKeepsItsSpriteWithoutChoiceOrShop()
    {
        Engine.Step();
        Assert.Equal("plain", scene.ballSprite.sprite.name);
        scene.shop.shopItemToUse = scene.items[1];
        // Destroying the shop's GameObject makes the handler compare equal to null.
        Object.Destroy(scene.shop.gameObject);
        Engine.Step();
        Assert.Equal("plain", scene.ballSprite.sprite.name);
    }

    [Fact]
    public void ScoresAreWrittenEachFrame()
    {
        scene.match.topPoints = 3;
        scene.match.bottomPoints = 7;
        Engine.Step();
        Assert.Equal("3", scene.gui.topScoreText.text);
        Assert.Equal("7", scene.gui.bottomScoreText.text);
    }

    [Fact]
    public void PlayerPaddleFollowsItsFingerAtCappedSpeed()
    {
        // Finger(0, 3, -8) is screen point (800, 200), which is world (3, -8), about 3.6 units
        // from the player's start at (0, -6).
        Input.touches = new[] { Finger(0, 3, -8) };
        Engine.Step();
        // The expected speed is 50, one unit per 0.02 s frame; the 60 further frames then leave
        // time to arrive.
        Assert.Equal(50, scene.player.rigid.velocity.magnitude, 0.01f);
        Engine.Step(60);
        AssertAt(3, -8, scene.player.transform.position);
    }

    [Fact]
    public void TouchInTheOtherHalfIsIgnoredUntilGrabbedThenClamped()
    {
        // z 4 is in the top half, and the player is expected not to move.
        Input.touches = new[] { Finger(0, 2, 4) };
        Engine.Step(10);
        AssertAt(0, -6, scene.player.transform.position);
        Input.touches = new[] { Finger(0, 2, 4), Finger(1, 2, -4) };
        Engine.Step();
        // Finger 1 was grabbed at z -4 and is now dragged to z 4; the paddle is expected to stop
        // at z 0.
        Input.touches = new[] { Finger(1, 2, 4) };
        Engine.Step(60);
        AssertAt(2, 0, scene.player.transform.position);
    }

    [Fact]
    public void SecondFingerIsIgnoredWhileOneHoldsThePaddle()
    {
        Input.touches = new[] { Finger(0, 2, -6) };
        Engine.Step();
        Input.touches = new[] { Finger(0, 2, -6), Finger(1, -2, -6) };
        Engine.Step(60);
        AssertAt(2, -6, scene.player.transform.position);
    }

    [Fact]
    public void TouchEndStopsThePaddleAndFreesIt()
    {
        Input.touches = new[] { Finger(0, 2, -6) };
        Engine.Step(3);
        Input.touches = new[] { Finger(0, 2, -6, TouchPhase.Ended) };
        Engine.Step();
        Assert.Equal(Vector3.zero, scene.player.rigid.velocity);
        Input.touches = new[] { Finger(1, -2, -6) };
        Engine.Step(60);
        AssertAt(-2, -6, scene.player.transform.position);
    }

    [Fact]
    public void BotChasesTheBallInItsHalfAndReturnsAtHalfSpeed()
    {
        scene.bot.IADifficultyMultiplier = 2;
        scene.ball.transform.position = new Vector3(1, 0, 3);
        Engine.Step();
        AssertAt(72, -180, scene.bot.rigid.velocity);
        scene.ball.transform.position = new Vector3(1, 0, -3);
        Vector3 away = scene.bot.transform.position - new Vector3(0, 0, 6);
        Engine.Step();
        // The expected velocity is 30 times the offset back toward home, which closes 60% of the
        // gap in one 0.02 s frame.
        AssertAt(-30 * away.x, -30 * away.z, scene.bot.rigid.velocity);
    }

    [Fact]
    public void OnlyTheTopBotChasesABallOnTheCentreLine()
    {
        scene.player.currentEntity = PaddleController.Entity.bot;
        scene.ball.transform.position = new Vector3(3, 0, 0);
        Engine.Step(60);
        // Both paddles are bots, yet only the top one is expected to follow the ball, to x of
        // about 3.2.
        AssertAt(3.2f, 0, scene.bot.transform.position);
        AssertAt(0, -6, scene.player.transform.position);
    }

    [Fact]
    public void NoPaddleMovesOutsideTheGame()
    {
        scene.match.matchStatus = MatchManager.MatchStatus.start;
        Input.touches = new[] { Finger(0, 2, -6) };
        scene.ball.transform.position = new Vector3(2, 0, 3);
        Engine.Step(10);
        AssertAt(0, -6, scene.player.transform.position);
        AssertAt(0, 6, scene.bot.transform.position);
    }

    [Fact]
    public void SelfDestroyRemovesItsObjectAfterItsTimerAndNotBefore()
    {
        // 145 frames bring Engine.time to about 2.9 s and 10 more bring it to about 3.1 s, so
        // removal is expected in between.
        Engine.Step(145);
        Assert.True(scene.timed != null);
        Engine.Step(10);
        Assert.True(scene.timed == null);
    }
}
