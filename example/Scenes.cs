// The host's part of the game: registers the two scenes that the scripts load by name and builds
// them in code from the real classes, wired as the Unity scenes would be. Placeholder objects, no
// art.
using System.Collections.Generic;
using System.Reflection;
using Chronos;
using JalleVia;
using MeshCombineStudio;
using minigolf;
using Sports;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Valve.VR;
using Valve.VR.InteractionSystem;

/// <summary>
/// Builds each scene from placeholder objects when the engine loads it by name. Register must run
/// before any build, because the builders read buttons and grip.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The controller's buttons by name, as bound in the SteamVR input actions.
    /// </summary>
    public static Dictionary<string, SteamVR_Action_Boolean> buttons;
    public static SteamVR_Action_Single grip;

    public static void Register()
    {
        buttons = new Dictionary<string, SteamVR_Action_Boolean>();
        // These keys are exactly the names BuildOverworld indexes. A name missing here makes that
        // lookup throw KeyNotFoundException.
        foreach (string name in new[] { "sport", "left", "right", "spawn", "ball", "pitch", "ring", "skee", "distances" })
            buttons[name] = new SteamVR_Action_Boolean();
        grip = new SteamVR_Action_Single();
        // The scene names must match, character for character, the strings the scripts load.
        Engine.RegisterScene("_Preload", BuildPreload);
        Engine.RegisterScene("Overworld", BuildOverworld);
    }

    static void BuildPreload()
    {
        GameObject app = new GameObject("_app");
        app.AddComponent<DDOL>();
        app.AddComponent<VariableManager>();
    }

    static void BuildOverworld()
    {
        Make("GoToPreload").AddComponent<GoToPreload>();

        // The player rig: head camera and two tracked hands.
        GameObject player = Make("Player");
        player.AddComponent<Rigidbody>();
        // Make takes world coordinates, so the head sits at (0, 1.7, 0) only because the player
        // stays at the origin.
        Camera head = Make("HeadCamera", player.transform, 0, 1.7f, 0).AddComponent<Camera>();
        GameObject left = Hand("LeftHand", player, -0.3f);
        GameObject right = Hand("RightHand", player, 0.3f);

        // EquipmentPreprocess wakes before SportManager, so its clones start hidden.
        EquipmentPreprocess equipment = Make("Equipment").AddComponent<EquipmentPreprocess>();
        SportManager sports = Make("SportManager").AddComponent<SportManager>();
        sports.m_BooleanAction_changeSport = buttons["sport"];
        sports.m_BooleanAction_switchEquipLeft = buttons["left"];
        sports.m_BooleanAction_switchEquipRight = buttons["right"];
        sports.m_BooleanAction_spawnEquip = buttons["spawn"];
        sports.player = player;
        // Each attach point field, such as _RgolfIronAttachmentPoint, gets a point on its hand
        // named RgolfIron.
        foreach (FieldInfo field in typeof(SportManager).GetFields())
            if (field.FieldType == typeof(Rigidbody))
            {
                // Index 1 skips the leading underscore, so _RgolfIronAttachmentPoint goes on the
                // right hand. Every other public Rigidbody field, whatever its second letter, goes
                // on the left.
                GameObject hand = field.Name[1] == 'R' ? right : left;
                // The point uses the hand's own x, height 1 and z 0.3, so it lands on its hand:
                // every right point sits at (0.3, 1, 0.3).
                GameObject point = Make(field.Name.Substring(1).Replace("AttachmentPoint", ""), hand.transform, hand.transform.position.x, 1, 0.3f);
                field.SetValue(sports, point.AddComponent<Rigidbody>());
            }
        // The loop above must run first, because it sets _LarcheryArrowAttachmentPoint, which is
        // read here and by the equipment below.
        ArrowHand arrowHand = left.AddComponent<ArrowHand>();
        arrowHand.arrowAttachmentPoint = sports._LarcheryArrowAttachmentPoint;
        arrowHand.hand = left;

        // This ball's tag BaseBall differs from the Baseball tag on the target and the shark,
        // because tags compare exactly.
        GameObject baseball = Prefab("Baseball", "BaseBall");
        baseball.AddComponent<Rigidbody>().mass = 0.15f;
        baseball.AddComponent<BoxCollider>();
        GameObject bat = Prefab("Bat", "Baseball_Equip_Bat");
        bat.AddComponent<Rigidbody>();
        bat.AddComponent<AudioSource>();
        bat.AddComponent<BatHitSound>().baseBall = baseball;
        GameObject target = Prefab("PitchingTarget", "Baseball");
        GameObject shark = Prefab("SharkHead", "Baseball");
        shark.transform.position = new Vector3(0, 1.5f, 10);
        shark.AddComponent<AudioSource>();
        PitchingPlacer pitcher = shark.AddComponent<PitchingPlacer>();
        pitcher.sharkDistance = 10;
        pitcher.targetDistance = 2;
        pitcher.mainCamera = head;
        pitcher.waitCounterMax = 30;
        pitcher.theBall = baseball;
        pitcher.ballSpeed = 20;
        pitcher.ballOffset = new Vector3(0, 0.5f, 0);
        pitcher.pitchingTarget = target;
        pitcher.maxBalls = 3;
        pitcher.m_BooleanAction = buttons["pitch"];
        GameObject bow = Prefab("Bow", "Archery_Equip_Bow");
        bow.AddComponent<Rigidbody>();
        Bow bowScript = bow.AddComponent<Bow>();
        // Coordinates are world ones, so the nocking point starts at (0, 0, 0.05) wherever the bow
        // is. From then on it moves with the bow as its child.
        bowScript.arrowAttach = Make("NockingPoint", bow.transform, 0, 0, 0.05f);
        bowScript.player = player;
        bowScript.lerpTime = 0.5f;
        GameObject arrow = Prefab("Arrow", "Archery_Equip_Arrow");
        arrow.AddComponent<Rigidbody>();
        arrow.AddComponent<Arrow>().arrowNockEnd = Make("NockEnd", arrow.transform, 0, 0, -0.4f).transform;

        equipment.lArrowAttach = sports._LarcheryArrowAttachmentPoint.gameObject;
        equipment.rArrowAttach = sports._RarcheryArrowAttachmentPoint.gameObject;
        equipment._golfIron = Club("Iron");
        equipment._golfPutter = Club("Putter");
        equipment._golfDriver = Club("Driver");
        equipment._baseballBat = bat;
        equipment._sharkShooter = shark;
        equipment._pitchingTarget = target;
        equipment._baseball = baseball;
        equipment._tballStand = Prefab("TballStand", "Baseball_Equip_TballStand");
        equipment._football = Throwable(Prefab("Football", "Football_Equip_Ball"));
        equipment._archeryBow = bow;
        equipment._archeryArrow = arrow;

        // Each sport's scenery.
        Make("GolfFlag", null, 0, 0, 40, "Golf");
        Make("FootballGoal", null, 0, 0, 30, "Football");
        Make("ArcheryTarget", null, 0, 1, 20, "Archery");

        // The golf range.
        GameObject mat = Make("Mat");
        mat.AddComponent<BoxCollider>().size = new Vector3(2, 0.2f, 2);
        GameObject basket = Make("Basket", null, 2, 0, -1);
        GolfScoreTracker tracker = Make("ScoreTracker").AddComponent<GolfScoreTracker>();
        tracker.gameObject.AddComponent<AudioSource>();
        tracker.txtScore = Make("ScoreText").AddComponent<TextMeshPro>();
        // Each board gets five marks. The ball images show from the start, while the cart and
        // no-score marks start hidden.
        tracker.balls_scorescreen = Board("ScoreBall", true);
        tracker.golfcart_scorescreen = Board("CartMark", false);
        tracker.noScore_scorescreen = Board("NoScore", false);
        GameObject golfBall = Prefab("GolfBall", "Balls");
        golfBall.AddComponent<GolfBall>();
        golfBall.AddComponent<Rigidbody>();
        golfBall.AddComponent<MeshRenderer>();
        golfBall.AddComponent<TrailRenderer>();
        golfBall.AddComponent<BoxCollider>().size = new Vector3(0.05f, 0.05f, 0.05f);
        Camera ballCamera = Make("BallCamera").AddComponent<Camera>();
        BallFollow ballFollow = ballCamera.gameObject.AddComponent<BallFollow>();
        ballFollow.ball = basket;
        ballFollow.offset = new Vector3(0, 1, -3);
        CreateGolfball dispenser = Make("GolfballDispenser").AddComponent<CreateGolfball>();
        dispenser.golfBall = golfBall;
        dispenser.generateBallAction = buttons["ball"];
        dispenser.maxBalls = 5;
        dispenser.ballOffset = new Vector3(0, 0.05f, 0.3f);
        dispenser.player = player;
        dispenser.scoreTracker = tracker.gameObject;
        dispenser.ballFollowCam = ballCamera;
        dispenser.mat = mat;
        dispenser.basket = basket;
        dispenser.basketYOffset = 0.2f;
        GolfRingParent rings = Make("RingTarget", null, 0, 0, 30).AddComponent<GolfRingParent>();
        rings.scoreTracker = tracker.gameObject;
        rings.lightScore = Make("RingLight");
        rings.lightScore.SetActive(false);
        rings.innerPoints = 10;
        rings.outerPoints = 5;
        rings.sndScoreOuter = new AudioClip { name = "RingScore" };
        GameObject ring = Make("Ring", rings.transform, 0, 0, 30);
        ring.AddComponent<MeshRenderer>().sharedMaterials[0].color = Color.blue;
        foreach (GolfRingChild.Rings kind in new[] { GolfRingChild.Rings.inner, GolfRingChild.Rings.outer })
        {
            // Both rings, their parent and the ring object all share the world point (0, 0, 30).
            GolfRingChild child = Make(kind == GolfRingChild.Rings.inner ? "InnerRing" : "OuterRing", ring.transform, 0, 0, 30).AddComponent<GolfRingChild>();
            child.ring = kind;
            child.scoreTracker = tracker.gameObject;
        }
        GolfCart cart = Make("GolfCart", null, 5, 0, 15).AddComponent<GolfCart>();
        cart.golfBall = golfBall;
        cart.points = 20;
        cart.scoreTracker = tracker.gameObject;
        cart.basket = basket;
        cart.scoreClip = new AudioClip { name = "CartScore" };

        // Baseball from the T-ball stand.
        CreateBaseball_TballStand tball = Make("TballDispenser").AddComponent<CreateBaseball_TballStand>();
        tball.baseball = baseball;
        tball.tballStand = equipment._tballStand;
        // This is the same action as the golf dispenser's, so one press reaches both dispensers.
        tball.generateBallAction = buttons["ball"];
        tball.maxBalls = 3;
        tball.ballOffset = new Vector3(0, 1, 0.5f);
        tball.player = player;

        // Ring toss and skee-ball.
        AttachRingToss ringToss = Make("RingToss").AddComponent<AttachRingToss>();
        ringToss.ring = Throwable(Prefab("TossRing"));
        ringToss.hand = right;
        ringToss.spawnBall = buttons["ring"];
        AttachSkeeball skeeball = Make("Skeeball").AddComponent<AttachSkeeball>();
        skeeball.skeeball = Throwable(Prefab("SkeeBall"));
        skeeball.hand = left;
        skeeball.spawnBall = buttons["skee"];

        // Minigolf, with a windmill.
        GameObject spawnPoint = Make("MinigolfSpawn", null, 20, 0, 0);
        spawnPoint.AddComponent<BoxCollider>();
        GameObject miniBall = Prefab("MinigolfBall");
        miniBall.AddComponent<Rigidbody>();
        miniBall.AddComponent<MeshRenderer>();
        miniBall.AddComponent<BoxCollider>().size = new Vector3(0.05f, 0.05f, 0.05f);
        Minigolf minigolf = Make("Minigolf").AddComponent<Minigolf>();
        minigolf.player = player;
        minigolf.golfball = miniBall;
        minigolf.spawnPoint = spawnPoint;
        GameObject hole = Make("Hole", null, 24, 0, 0);
        hole.AddComponent<AudioSource>();
        hole.AddComponent<CheckBallInHole>();
        GameObject blade = Make("WindmillBlade", null, 22, 1, 2);
        blade.AddComponent<Rigidbody>();
        blade.AddComponent<BladeRotate>().speed = 90;

        // Time control of the enemies' clock.
        GameObject timekeeper = Make("Timekeeper");
        timekeeper.AddComponent<Timekeeper>();
        timekeeper.AddComponent<GlobalClock>().key = "Enemies";
        Make("TimeControl").AddComponent<TimeControl>();
        GameObject enemy = Make("Enemy", null, 0, 0, 25);
        enemy.AddComponent<Timeline>();
        enemy.AddComponent<BaseBehaviour>();

        CheckBallDistances distances = Make("BallDistances").AddComponent<CheckBallDistances>();
        distances.m_BooleanAction = buttons["distances"];
        distances.mainCamera = head;
        CameraFollow follow = Make("Drone", null, 0, 5, 5).AddComponent<CameraFollow>();
        follow.cameraFollowing = Make("ChaseCamera").AddComponent<Camera>();
        follow.offset = new Vector3(0, -1, 3);
        AttachClub attachClub = Make("ClubHolder").AddComponent<AttachClub>();
        attachClub.club = Make("PracticeClub", null, 3, 0, 3);
        attachClub.club.AddComponent<Rigidbody>();
        attachClub.player = player;
        GameObject watch = Make("Watch", null, 1, 1, 1);
        watch.AddComponent<Rigidbody>();
        watch.AddComponent<AttachToHand>().hand = left;

        // Effects.
        GameObject portal = Make("Portal", null, -5, 0, 5);
        portal.AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material(), new Material() };
        portal.AddComponent<PhaseIn>().transitionSpeed = 0.5f;
        GameObject rocket = Make("Rocket", null, -5, 0, 0);
        rocket.AddComponent<Rigidbody>();
        rocket.AddComponent<AddVelocity>();
        Make("Lighting").AddComponent<ShadowDistance>().shadowDistance = 150;

        // Editor tools, and meshes combined at run time.
        GameObject fence = Make("Fence");
        fence.AddComponent<EnableChildrenMeshRenderers>();
        GameObject trees = Make("Trees");
        trees.AddComponent<FindLodGroups>();
        for (int i = 1; i <= 2; i++)
        {
            Make("FencePost" + i, fence.transform).AddComponent<MeshRenderer>().enabled = false;
            Make("Tree" + i, trees.transform).AddComponent<LODGroup>();
        }
        GameObject triangle = Make("Triangle", null, 0, 0, -5);
        triangle.AddComponent<MeshFilter>().sharedMesh = Triangle();
        triangle.AddComponent<VisualizeMesh>();
        GameObject rocks = Make("Rocks");
        for (int i = 1; i <= 2; i++)
        {
            GameObject rock = Make("Rock" + i, rocks.transform, 10 * i, 0, -10);
            // Each rock gets its own mesh, because Triangle builds a new one on every call.
            rock.AddComponent<MeshFilter>().sharedMesh = Triangle();
            rock.AddComponent<MeshRenderer>();
        }
        GameObject combiner = Make("Combiner");
        MeshCombiner meshCombiner = combiner.AddComponent<MeshCombiner>();
        combiner.AddComponent<MCS_RemoveOverlappingTris>();
        combiner.AddComponent<MCS_RemoveTrisBelowSurface>();
        CombineRuntime combineRuntime = combiner.AddComponent<CombineRuntime>();
        combineRuntime.meshCombiner = meshCombiner;
        combineRuntime.gos = new[] { rocks };
        // Child 0 is Tree1, because children keep the order they were added in.
        DisabledLODGroup disabledLODGroup = trees.transform.GetChild(0).gameObject.AddComponent<DisabledLODGroup>();
        disabledLODGroup.meshCombiner = meshCombiner;
        disabledLODGroup.lodGroup = trees.transform.GetChild(0).GetComponent<LODGroup>();
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
    {
        // The parent is set before the position, so x, y and z are world coordinates. Make("A", p,
        // 1, 0, 0) puts A at world (1, 0, 0), not 1 away from p.
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    static GameObject Prefab(string name, string tag = "Untagged")
    {
        // The tag always replaces the prefab's own, so a call without a tag argument gives an
        // Untagged object.
        GameObject go = Engine.Prefab(name);
        go.tag = tag;
        return go;
    }

    static GameObject Hand(string name, GameObject player, float x)
    {
        // x is a world coordinate, and each hand sits at height 1 and z 0.3.
        GameObject hand = Make(name, player.transform, x, 1, 0.3f);
        hand.AddComponent<Rigidbody>();
        hand.AddComponent<SteamVR_Behaviour_Pose>().origin = player.transform;
        return hand;
    }

    static GameObject Club(string name)
    {
        // The tag is Golf_Equip_ plus the name, so Club("Iron") is tagged Golf_Equip_Iron.
        GameObject club = Prefab(name, "Golf_Equip_" + name);
        club.AddComponent<Rigidbody>();
        return club;
    }

    static GameObject Throwable(GameObject go)
    {
        // Every throwable shares the one grip action and the same throw settings, so a change here
        // affects all of them.
        go.AddComponent<Rigidbody>();
        ThrowBasic throwBasic = go.AddComponent<ThrowBasic>();
        throwBasic.m_SingleAction_gripStrength = grip;
        throwBasic.pastFrames = 5;
        throwBasic.throwGripStrength = 0.5f;
        throwBasic.vMax = 10;
        throwBasic.expGain = 1;
        throwBasic.vGainMax = 1.5f;
        throwBasic.expLength = 1;
        return go;
    }

    /// <summary>
    /// Scoreboard marks numbered from 1: ball images, or hidden marks.
    /// </summary>
    static GameObject[] Board(string name, bool image)
    {
        var marks = new GameObject[5];
        for (int i = 0; i < marks.Length; i++)
        {
            // Names are numbered from 1, so ScoreBall1 to ScoreBall5.
            marks[i] = Make(name + (i + 1));
            if (image)
                marks[i].AddComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f);
            else
                marks[i].SetActive(false);
        }
        return marks;
    }

    static Mesh Triangle()
    {
        return new Mesh
        {
            vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0) },
            normals = new[] { new Vector3(0, 0, -1), new Vector3(0, 0, -1), new Vector3(0, 0, -1) },
            tangents = new[] { new Vector4(1, 0, 0, 1), new Vector4(1, 0, 0, 1), new Vector4(1, 0, 0, 1) }
        };
    }
}
