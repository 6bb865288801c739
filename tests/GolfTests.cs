/*
 * Drives the golf range and its cameras through scripted command strings passed to Do, then checks
 * positions with Near and component state with Get and Find. The tests follow a ball through being
 * handed out, leaving the mat, scoring in the rings or on the cart, and the dispenser's cycle
 * starting over after five balls. One test rebuilds the scene itself so that it can take the score
 * tracker away before any ball is handed out.
 */
using JalleVia;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 6 to 8 and 16: the golf range and the follow cameras.
/// </summary>
public class GolfTests : Play
{
    /// <summary>
    /// Where a ball that has not been handed out waits; it is checked before any press and after
    /// the cycle starts over.
    /// </summary>
    static readonly Vector3 inBasket = new Vector3(2, 0.2f, -1);

    [Fact]
    public void DispenserHandsOutNumberedBallsAndStartsOverAfterMaxBalls()
    {
        for (int i = 1; i <= 5; i++)
        {
            Near(inBasket, Find("GolfBall(Clone)#" + i).transform.position);
            Assert.False(Get<TrailRenderer>("GolfBall(Clone)#" + i).enabled);
        }
        for (int i = 1; i <= 5; i++)
        {
            string ball = "GolfBall(Clone)#" + i;
            // The second press within one step hands out nothing more: ball i is on the tee, and
            // ball i + 1 is still in the basket.
            Do("press ball", "press ball");
            Near(new Vector3(0, 0.05f, 0.3f), Find(ball).transform.position);
            Assert.Equal(Color.white, Get<Renderer>(ball).material.color);
            Assert.Equal(LayerMask.NameToLayer("Ball"), Find(ball).layer);
            Assert.Equal(Color.white, Get<Image>("ScoreBall" + i).color);
            Assert.Same(Find(ball), Get<BallFollow>("BallCamera").ball);
            if (i < 5)
                Near(inBasket, Find("GolfBall(Clone)#" + (i + 1)).transform.position);

            // Moving a ball 5 units forward takes it off the mat, which turns its trail on and
            // moves it to the BallOffMat layer.
            Do("move " + ball + " 0 0 5");
            Assert.True(Get<TrailRenderer>(ball).enabled);
            Assert.Equal(LayerMask.NameToLayer("BallOffMat"), Find(ball).layer);
        }

        // A sixth press starts over with ball 1: ball 2 is back in the basket with its trail off,
        // its score image is grey and the score text is back at 0.
        Do("press ball");
        Near(new Vector3(0, 0.05f, 0.3f), Find("GolfBall(Clone)#1").transform.position);
        Near(inBasket, Find("GolfBall(Clone)#2").transform.position);
        Assert.False(Get<TrailRenderer>("GolfBall(Clone)#2").enabled);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), Get<Image>("ScoreBall2").color);
        Assert.Equal("0", Get<TextMeshPro>("ScoreText").text);
    }

    [Fact]
    public void DispenserWithoutScoreTrackerStillHandsOutEveryBall()
    {
        // Loads _Preload afresh and steps two frames, then clears the dispenser's scoreTracker, so
        // that the whole five-ball cycle and the sixth press run with no tracker at all.
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene("_Preload");
        Engine.Step(2);
        Get<Valve.VR.InteractionSystem.CreateGolfball>("GolfballDispenser").scoreTracker = null;
        for (int i = 1; i <= 5; i++)
            Do("press ball", "move GolfBall(Clone)#" + i + " 0 0 5");
        Do("press ball");
        Near(new Vector3(0, 0.05f, 0.3f), Find("GolfBall(Clone)#1").transform.position);
    }

    [Fact]
    public void RingsScoreOncePerBallAndUnscoredBallsShowNoScore()
    {
        // The inner ring is worth 10 points, turns the ball's score image blue and switches
        // RingLight on.
        Do("press ball", "move GolfBall(Clone)#1 0 2 29", "enter InnerRing GolfBall(Clone)#1");
        Assert.Equal("10", Get<TextMeshPro>("ScoreText").text);
        Assert.True(Get<AudioSource>("ScoreTracker").isPlaying);
        Assert.Equal(Color.blue, Get<Image>("ScoreBall1").color);
        Assert.True(Find("RingLight").activeSelf);

        // The outer ring of the same shot is skipped, and the ball does not score twice.
        Do("enter OuterRing GolfBall(Clone)#1", "enter InnerRing GolfBall(Clone)#1", "wait 1");
        Assert.Equal("10", Get<TextMeshPro>("ScoreText").text);
        Assert.False(Find("RingLight").activeSelf);

        // A ball that leaves the mat and scores nothing shows its NoScore marker only after about
        // 10 seconds, between 9.9 and 10.1 here, and ball 1, which scored, shows none.
        Do("press ball", "move GolfBall(Clone)#2 0 0 5", "wait 9.9");
        Assert.False(Find("NoScore2").activeSelf);
        Do("wait 0.2");
        Assert.True(Find("NoScore2").activeSelf);
        Assert.False(Find("NoScore1").activeSelf);
        // The outer ring adds 5, so the total goes from 10 to 15.
        Do("enter OuterRing GolfBall(Clone)#2");
        Assert.Equal("15", Get<TextMeshPro>("ScoreText").text);

        // After a scoreboard reset the same ball scores in the ring again.
        Get<GolfScoreTracker>("ScoreTracker").ResetScoreboard();
        // After the reset the score starts again from 0, so the inner ring brings it to 10 rather
        // than 25.
        Do("wait 0.02", "enter InnerRing GolfBall(Clone)#1");
        Assert.Equal("10", Get<TextMeshPro>("ScoreText").text);
    }

    [Fact]
    public void CartScoresALandingBallOnceAndSendsOtherHitsToTheBasket()
    {
        // A ball that moves downward, at velocity (0, -1, 0), and lands on the cart scores 20 and
        // shows CartMark1.
        Do("press ball", "move GolfBall(Clone)#1 5 0 15", "velocity GolfBall(Clone)#1 0 -1 0", "hit GolfCart GolfBall(Clone)#1");
        Assert.Equal("20", Get<TextMeshPro>("ScoreText").text);
        Assert.True(Find("CartMark1").activeSelf);
        Assert.True(Get<TrailRenderer>("GolfBall(Clone)#1").enabled);

        // A second hit by the same ball adds nothing and puts the ball 0.1 above the basket with
        // its trail off.
        Do("hit GolfCart GolfBall(Clone)#1");
        Assert.Equal("20", Get<TextMeshPro>("ScoreText").text);
        Near(Find("Basket").transform.position + new Vector3(0, 0.1f, 0), Find("GolfBall(Clone)#1").transform.position);
        Assert.False(Get<TrailRenderer>("GolfBall(Clone)#1").enabled);
    }

    [Fact]
    public void CamerasFollowTheirTargets()
    {
        // With the drone at (2, 5, 5), the chase camera sits 1 above and 3 behind it, at (2, 6,
        // 2), facing the drone, while the ChaseCamera template stays at the origin.
        Do("move Drone 2 5 5");
        Transform chase = Find("ChaseCamera(Clone)").transform;
        Near(new Vector3(2, 6, 2), chase.position);
        Vector3 toDrone = Find("Drone").transform.position - chase.position;
        Near(toDrone / toDrone.magnitude, chase.forward);
        Near(Vector3.zero, Find("ChaseCamera").transform.position);

        // The ball camera keeps the same offset: the ball at (1, 1, 8) puts it at (1, 2, 5).
        Do("press ball", "move GolfBall(Clone)#1 1 1 8");
        Near(new Vector3(1, 2, 5), Find("BallCamera").transform.position);
    }
}
