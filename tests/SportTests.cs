/*
 * Covers scene flow from _Preload to Overworld, the sport cycle held by VariableManager, spawning
 * and switching equipment into hand attach points, throwing on grip release, and nocking the
 * arrow. Sports run 0 golf, 1 baseball, 2 football and 3 archery, each reached by presses of sport
 * from a fresh boot. Private reads non-public int counters by reflection, so the golf and baseball
 * sub-sport indexes can be checked.
 */
using System;
using System.Reflection;
using Sports;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Jobs 1 to 5 and 11: scene flow, sports, equipment and throwing.
/// </summary>
public class SportTests : Play
{
    [Fact]
    public void GameStartsAtPreloadAndKeepsAppInOverworld()
    {
        // The constructor's boot ends in Overworld, with _app kept in the DontDestroyOnLoad scene.
        Assert.Equal("Overworld", SceneManager.GetActiveScene().name);
        GameObject app = Find("_app");
        Assert.Equal("DontDestroyOnLoad", app.scene.name);
        Assert.Same(app.GetComponent<VariableManager>(), VariableManager.Instance);

        // A second VariableManager only warns; the first stays.
        SceneManager.LoadScene("_Preload");
        // One step after reloading _Preload, the second manager has logged a warning, and Instance
        // still points to the first.
        Engine.Step();
        Assert.Contains("Warning: mulitple", log.ToString());
        Assert.Same(app.GetComponent<VariableManager>(), VariableManager.Instance);
    }

    [Fact]
    public void StartingAtOverworldGoesThroughPreload()
    {
        // Resets without Commands.Boot and loads Overworld directly. After four steps it is back
        // in Overworld with exactly one _app, so it went through _Preload.
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene("Overworld");
        Engine.Step(4);
        Assert.Equal("Overworld", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Count("_app"));
    }

    [Fact]
    public void ChangeSportCyclesTheSceneryAndWrapsBothWays()
    {
        // Press i selects sport (i+1) % 4 and shows only scenery[i], so the last press wraps round
        // to golf.
        string[] scenery = { "SharkHead(Clone)", "FootballGoal", "ArcheryTarget", "GolfFlag" };
        Assert.False(Find("GolfFlag").activeSelf);
        for (int i = 0; i < scenery.Length; i++)
        {
            Do("press sport");
            Assert.Equal((i + 1) % 4, VariableManager.Instance.GetCurrentSport());
            foreach (string name in scenery)
                Assert.Equal(name == scenery[i], Find(name).activeSelf);
        }
        Assert.False(Find("Iron(Clone)").activeSelf);

        VariableManager manager = VariableManager.Instance;
        // From sport 0, -1 wraps to 3 and +1 wraps to 0. Golf -1 wraps to 2 and baseball -1 to 1.
        // RestartSports returns both the sport and the baseball counter to 0.
        manager.ChangeSport(-1);
        Assert.Equal(3, manager.GetCurrentSport());
        manager.ChangeSport(1);
        Assert.Equal(0, manager.GetCurrentSport());
        manager.ChangeGolfSport(-1);
        Assert.Equal(2, Private(manager, "currentGolfSport"));
        manager.ChangeGolfSport(1);
        Assert.Equal(0, Private(manager, "currentGolfSport"));
        manager.ChangeBaseballSport(-1);
        Assert.Equal(1, Private(manager, "currentBaseballSport"));
        manager.ChangeSport(1);
        manager.RestartSports();
        Assert.Equal(0, manager.GetCurrentSport());
        Assert.Equal(0, Private(manager, "currentBaseballSport"));
    }

    [Fact]
    public void SpawnAttachesEachSportsEquipmentToItsHand()
    {
        // Every piece of equipment exists exactly once at start, before any spawn.
        foreach (string name in new[] { "Iron", "Putter", "Driver", "Bat", "SharkHead", "PitchingTarget", "TballStand", "Football", "Bow", "Arrow" })
            Assert.Equal(1, Count(name + "(Clone)"));
        Assert.Same(Find("LarcheryArrow"), Get<Bow>("Bow(Clone)").lHandArrowAttach);
        Assert.Same(Find("RarcheryArrow"), Get<Bow>("Bow(Clone)").rHandArrowAttach);

        // A second spawn leaves the iron with a single joint.
        Do("press spawn", "press spawn");
        Held("Iron(Clone)", "RgolfIron");
        Assert.Single(Find("Iron(Clone)").transform.GetComponentsInChildren<FixedJoint>());

        // In baseball, spawn hides the iron, holds the bat, and puts the tee at the player's
        // position facing +z.
        Do("move Player 1 0 1", "press sport", "press spawn");
        Assert.False(Find("Iron(Clone)").activeSelf);
        Held("Bat(Clone)", "RbaseballBat");
        Near(new Vector3(1, 0, 1), Find("TballStand(Clone)").transform.position);
        Near(new Vector3(0, 0, 1), Find("TballStand(Clone)").transform.forward);

        // Only the football goes to the hand, not the football scenery.
        Do("press sport", "press spawn");
        Held("Football(Clone)", "Rfootball");
        Near(new Vector3(0, 0, 30), Find("FootballGoal").transform.position);
        Assert.Null(Get<FixedJoint>("FootballGoal"));
        Do("press sport", "press spawn");
        Held("Arrow(Clone)", "LarcheryArrow");
        Held("Bow(Clone)", "RarcheryBow");
    }

    [Fact]
    public void SwitchButtonsStepTheHeldClub()
    {
        Do("press spawn");
        GameObject held = Find("Iron(Clone)");
        foreach (string[] step in new[] { new[] { "right", "Putter" }, new[] { "left", "Driver" }, new[] { "right", "Iron" } })
        {
            // Each switch drops the held club, hiding it and removing its joint, and the next
            // spawn holds the new club.
            Do("press " + step[0]);
            Assert.False(held.activeSelf);
            Assert.Null(held.GetComponent<FixedJoint>());
            Do("press spawn");
            Held(step[1] + "(Clone)", "Rgolf" + step[1]);
            held = Find(step[1] + "(Clone)");
        }

        // With nothing held, a switch still steps the club.
        Do("press sport", "press sport", "press sport", "press sport", "press right", "press spawn");
        Held("Putter(Clone)", "RgolfPutter");
    }

    [Fact]
    public void ReleasingTheGripThrowsWithTheMeanHandVelocity()
    {
        // The hand moves at (1,2,2), speed 3, and spins at (0,0,3).
        Do("press sport", "press sport", "press spawn", "velocity RightHand 1 2 2 0 0 3");
        GameObject football = Find("Football(Clone)");

        // A grip that never went above the threshold throws nothing.
        Do("grip 0.4", "grip 0");
        Assert.NotNull(football.GetComponent<FixedJoint>());

        // The hand velocity is constant over the 0.2 s grip, so its mean is (1,2,2). The gain is
        // exp(-1/7) + 0.5, about 1.367.
        Do("grip 1", "wait 0.2", "grip 0");
        Assert.Null(football.GetComponent<FixedJoint>());
        // Speed 3 with vMax 10, expGain 1, vGainMax 1.5 and expLength 1.
        float gain = MathF.Exp(-1f / 7) + 0.5f;
        Near(new Vector3(1, 2, 2) * gain, football.GetComponent<Rigidbody>().velocity);
        Near(new Vector3(0, 0, 3), football.GetComponent<Rigidbody>().angularVelocity);

        // Spawning again rejoins the same football to the hand.
        Do("press spawn");
        Held("Football(Clone)", "Rfootball");
    }

    [Fact]
    public void ArrowHandAtTheBowNocksTheArrow()
    {
        Do("press sport", "press sport", "press sport", "press spawn");
        Transform nockEnd = Find("NockEnd").transform;
        Vector3 start = nockEnd.position;
        // With the left hand away from the bow, the nock end stays put.
        Do("wait 0.1");
        Near(start, nockEnd.position);

        Vector3 nockingPoint = Find("NockingPoint").transform.position;
        // With the hand at the nocking point, the nock end sits halfway between its parent and
        // that point.
        Do("move LeftHand " + At(nockingPoint));
        Near(Vector3.Lerp(nockEnd.parent.position, nockingPoint, 0.5f), nockEnd.position);
    }

    static int Private(object target, string field)
    {
        // Looks only at instance fields declared on the runtime type of target.
        return (int)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }
}
