/*
 * Exercises baseball ball pooling, the pitching machine, the ring and skee-ball buttons, minigolf,
 * the enemies' clock, the visual effects, the distance log, and the editor and mesh-combining
 * tools, each on a game freshly booted by Play. Tests drive the game only through Commands strings
 * such as press, move, velocity, wait, hit and enter. They then read back positions, joints, audio
 * state and the captured console log. Clones sharing a name are addressed with a #n suffix, as in
 * Baseball(Clone)#3.
 */
using System.Text.RegularExpressions;
using Chronos;
using MeshCombineStudio;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 9, 10 and 12 to 20: baseball, the small games, time, effects and the tools.
/// </summary>
public class PlayTests : Play
{
    [Fact]
    public void TballStandPoolsBaseballsInBaseballOnly()
    {
        // Pressing ball before any sport change spawns nothing, because the game starts in sport 0
        // and one press of sport is needed to reach baseball.
        Do("press ball");
        Assert.Equal(0, Count("Baseball(Clone)"));

        // With the player at (1,0,1), the stand sits there, and balls appear at (1,1,1.5), one
        // unit up and half a unit forward of it.
        Do("press sport", "move Player 1 0 1", "press ball", "press ball", "press ball");
        Assert.Equal(3, Count("Baseball(Clone)"));
        Near(new Vector3(1, 1, 1.5f), Find("Baseball(Clone)#3").transform.position);
        // With three balls out, a fourth press adds no ball and reuses #1 instead: it is moved
        // back to the spawn point and its velocity is cleared to zero.
        Do("velocity Baseball(Clone)#1 1 1 1", "move Baseball(Clone)#1 0 0 9", "press ball");
        Assert.Equal(3, Count("Baseball(Clone)"));
        Near(new Vector3(1, 1, 1.5f), Find("Baseball(Clone)#1").transform.position);
        Near(Vector3.zero, Get<Rigidbody>("Baseball(Clone)#1").velocity);

        // The bat sounds only when a baseball hits it.
        Do("press spawn", "hit Bat(Clone) GolfBall(Clone)#1");
        Assert.False(Get<AudioSource>("Bat(Clone)").isPlaying);
        Do("hit Bat(Clone) Baseball(Clone)#1");
        Assert.True(Get<AudioSource>("Bat(Clone)").isPlaying);
    }

    [Fact]
    public void PitchingMachineFacesTheBatterAndPitchesOnTheSecondPress()
    {
        // With the batter's head at x=1, after 0.7 s the shark head stands at (1,1.5,10) and faces
        // -z, back toward the batter.
        Do("move HeadCamera 1 1.7 0", "press sport", "wait 0.7");
        Transform head = Find("SharkHead(Clone)").transform;
        Near(new Vector3(1, 1.5f, 10), head.position);
        Near(new Vector3(0, 0, -1), head.forward);

        // After the first press of pitch, the head no longer follows the batter, so moving the
        // camera to x=3 leaves it where it was.
        Do("press pitch", "move HeadCamera 3 1.7 0", "wait 0.1");
        Near(new Vector3(1, 1.5f, 10), head.position);
        // The second press plays the sound at once, but the ball only appears after the following
        // wait.
        Do("press pitch");
        Assert.True(Get<AudioSource>("SharkHead(Clone)").isPlaying);
        Assert.Equal(0, Count("Baseball(Clone)"));
        Do("wait 1");
        GameObject ball = Find("Baseball(Clone)");
        Assert.Same(head, ball.transform.parent);
        Near(head.position, ball.transform.position);
        // Expected speed is 20 / 0.15, about 133.3 units per second along -z, and the ball is
        // spawned as a child of the head.
        Near(new Vector3(0, 0, -20 / 0.15f), ball.GetComponent<Rigidbody>().velocity);
    }

    [Theory]
    [InlineData("ring", "TossRing(Clone)", "RightHand")]
    [InlineData("skee", "SkeeBall(Clone)", "LeftHand")]
    public void ButtonAttachesOneBallAndReattachesItOnceThrown(string button, string clone, string hand)
    {
        // Two presses still leave one clone with one joint, so repeated presses never stack balls
        // or joints.
        Do("press " + button, "press " + button);
        Assert.Equal(1, Count(clone));
        GameObject ball = Find(clone);
        Assert.Single(ball.transform.GetComponentsInChildren<FixedJoint>());
        Assert.Same(Get<Rigidbody>(hand), ball.GetComponent<FixedJoint>().connectedBody);

        Do("grip 1", "grip 0");
        Assert.Null(ball.GetComponent<FixedJoint>());
        // After the throw, pressing again pulls the same ball back to the hand, so there is still
        // only one.
        Do("move " + clone + " 0 0 5", "press " + button);
        Assert.Equal(1, Count(clone));
        Near(Find(hand).transform.position, ball.transform.position);
        Assert.Same(Get<Rigidbody>(hand), ball.GetComponent<FixedJoint>().connectedBody);
    }

    [Fact]
    public void ClubAndWatchSnapToTheirHoldersAtStart()
    {
        // Nothing is done first, so these positions and the joint hold straight after boot.
        Near(Find("Player").transform.position, Find("PracticeClub").transform.position);
        Assert.Same(Get<Rigidbody>("Player"), Get<FixedJoint>("PracticeClub").connectedBody);
        Near(Find("LeftHand").transform.position, Find("Watch").transform.position);
    }

    [Fact]
    public void MinigolfBallTurnsRedOutsideTheSpawnAndTheHoleSounds()
    {
        GameObject ball = Find("MinigolfBall(Clone)");
        Near(Find("MinigolfSpawn").transform.position, ball.transform.position);
        // At (20.3,2,0) the ball is still white, while at (22,0,0) it is red and on the Terrain
        // layer.
        Do("move MinigolfBall(Clone) 20.3 2 0");
        Assert.Equal(Color.white, ball.GetComponent<Renderer>().material.color);
        Do("move MinigolfBall(Clone) 22 0 0");
        Assert.Equal(Color.red, ball.GetComponent<Renderer>().material.color);
        Assert.Equal(LayerMask.NameToLayer("Terrain"), ball.layer);

        Do("enter Hole MinigolfBall(Clone)");
        Assert.True(Get<AudioSource>("Hole").isPlaying);
    }

    [Fact]
    public void NumberKeysSetTheEnemiesClock()
    {
        // Keys 1 to 5 map in order to the Timekeeper's time scales -1, 0, 0.5, 1 and 2.
        float[] scales = { -1, 0, 0.5f, 1, 2 };
        for (int key = 1; key <= 5; key++)
        {
            Do("key " + key);
            Assert.Equal(scales[key - 1], Get<GlobalClock>("Timekeeper").localTimeScale);
        }
        // A BaseBehaviour on an object without a Timeline gets null as its time.
        Assert.Same(Get<Timeline>("Enemy"), Get<BaseBehaviour>("Enemy").time);
        Assert.Null(Find("Player").AddComponent<BaseBehaviour>().time);
    }

    [Fact]
    public void EffectsChangeTheirObjectsEachFrame()
    {
        GameObject portal = Find("Portal");
        // Toggling the portal off resets _Reveal to -0.4. It then rises 0.5 per second, so after
        // 0.2 s it reads -0.4 + 0.1 = -0.3, and after 10 s it is capped at 0.5.
        portal.SetActive(false);
        Material[] materials = portal.GetComponent<Renderer>().materials;
        Assert.All(materials, m => Assert.Equal(-0.4f, m.GetFloat("_Reveal")));
        portal.SetActive(true);
        Do("wait 0.2");
        Assert.All(materials, m => Assert.Equal(-0.3f, m.GetFloat("_Reveal"), 4));
        Do("wait 10");
        Assert.All(materials, m => Assert.Equal(0.5f, m.GetFloat("_Reveal")));

        Vector3 bladeRight = Find("WindmillBlade").transform.right;
        Do("wait 1");
        // The blade turns 90 degrees about z in one second.
        Near(Quaternion.Euler(new Vector3(0, 0, 90)) * bladeRight, Find("WindmillBlade").transform.right);
        // After being set to zero, the rocket's velocity reads (50,50,50).
        Do("velocity Rocket 0 0 0");
        Near(new Vector3(50, 50, 50), Get<Rigidbody>("Rocket").velocity);
        Assert.Equal(150, QualitySettings.shadowDistance);
    }

    [Fact]
    public void DistanceButtonLogsEachBallsXYDistance()
    {
        // With the camera at (0,2,0) and the ball at (3,6,9), the XY distance is sqrt(3² + 4²) =
        // 5, and z is ignored. Each of the five balls logs its name and then its distance, and
        // \r?\n accepts either line ending.
        Do("move HeadCamera 0 2 0", "move GolfBall(Clone)#1 3 6 9", "press distances");
        Assert.Equal(5, Regex.Matches(log.ToString(), @"GolfBall\(Clone\)\r?\n").Count);
        Assert.Matches(@"GolfBall\(Clone\)\r?\n5\r?\n", log.ToString());
    }

    [Fact]
    public void EditorToolsRunWhenTickedOrSelected()
    {
        MeshRenderer[] posts = Find("Fence").transform.GetComponentsInChildren<MeshRenderer>();
        Assert.All(posts, post => Assert.False(post.enabled));
        // Ticking execute enables every post and then clears itself back to false.
        Get<EnableChildrenMeshRenderers>("Fence").execute = true;
        Get<MeshCombineStudio.FindLodGroups>("Trees").find = true;
        Do("wait 0.02");
        Assert.All(posts, post => Assert.True(post.enabled));
        Assert.False(Get<EnableChildrenMeshRenderers>("Fence").execute);
        Assert.Equal(2, Regex.Matches(log.ToString(), "LODGroups found 2").Count);

        // Sending OnDrawGizmosSelected by hand runs the gizmo code outside the editor, and its
        // calls show up in the log.
        Find("Triangle").SendMessage("OnDrawGizmosSelected");
        Assert.Equal(3, Regex.Matches(log.ToString(), "gizmo sphere").Count);
        Assert.Contains("from (0.00, 0.00, -5.00) to (0.00, 0.00, -5.50)", log.ToString());
        Assert.Contains("from (0.00, 0.00, -5.00) to (0.50, 0.00, -5.00)", log.ToString());
    }

    [Fact]
    public void CombineRuntimeCombinesTheGivenObjectsAtStart()
    {
        Assert.Same(Find("Rocks"), Get<MeshCombiner>("Combiner").searchOptions.parentGOs[0]);
        Assert.All(Find("Rocks").transform.GetComponentsInChildren<MeshRenderer>(), r => Assert.False(r.enabled));
        // The combined mesh has 6 vertices, and the source rock renderers are disabled.
        Vector3[] vertices = Get<MeshFilter>("Combiner (Combined)").sharedMesh.vertices;
        Assert.Equal(6, vertices.Length);
        Near(new Vector3(20, 1, -10), vertices[5]);
    }
}
