/*
 * Switches the player between sports and equips the controllers through tag matching on scene
 * objects. Sport objects are switched on and off with SetActive, never destroyed. Because of that,
 * each action rescans the scene, including inactive objects, before acting. The sport index lives
 * in VariableManager.Instance, which must exist before the change-sport button is pressed. Held
 * equipment is tied to a controller attachment Rigidbody by a FixedJoint kept in joint. Update
 * only spawns equipment while joint is null, and switching equipment or sport clears it.
 */
using System.Collections.Generic;
using Valve.VR;
using UnityEngine.SceneManagement;
using UnityEngine;
using Valve.VR.InteractionSystem;

public class SportManager : MonoBehaviour
{
    private int currentSport;
    private enum sports {none, golf, baseball, football, archery};
    private int currentGolfSport;
    private enum golfSports {iron, putter, driver}
    private int currentBaseballSport;
    private enum baseballSports {tball, pitching}

    ///SteamVR input actions
    //Boolean actions are two states, pressed or not pressed
    public SteamVR_Action_Boolean m_BooleanAction_changeSport;
    public SteamVR_Action_Boolean m_BooleanAction_switchEquipLeft;
    public SteamVR_Action_Boolean m_BooleanAction_switchEquipRight;
    public SteamVR_Action_Boolean m_BooleanAction_spawnEquip;

    ///Controllers attachment points
    //Right hand
    //Golf
    [Header("Right Hand")]
    public Rigidbody _RgolfIronAttachmentPoint;
    public Rigidbody _RgolfPutterAttachmentPoint;
    public Rigidbody _RgolfDriverAttachmentPoint;
    //Baseball
    public Rigidbody _RbaseballBatAttachmentPoint;
    //Football
    public Rigidbody _RfootballAttachmentPoint;
    //Archery
    public Rigidbody _RarcheryBowAttachmentPoint;
    public Rigidbody _RarcheryArrowAttachmentPoint;

    //Left hand
    //Golf
    [Header("Left Hand")]
    public Rigidbody _LgolfIronAttachmentPoint;
    public Rigidbody _LgolfPutterAttachmentPoint;
    public Rigidbody _LgolfDriverAttachmentPoint;
    //Baseball
    public Rigidbody _LbaseballBatAttachmentPoint;
    //Football
    public Rigidbody _LfootballAttachmentPoint;
    //Archery
    public Rigidbody _LarcheryBowAttachmentPoint;
    public Rigidbody _LarcheryArrowAttachmentPoint;

    //Player Object
    [Header("Player")]
    public GameObject player;

    /// <summary>
    /// The joint that UpdatePos created most recently. Null means the hands are treated as empty,
    /// which allows the next spawn.
    /// </summary>
    private FixedJoint joint;
    private SteamVR_Behaviour_Pose trackedObj;

    void Awake()
    {
        // Scene objects start hidden, so nothing from any sport shows until a sport is chosen.
        List<GameObject> allTaggedObjsInScene = GetAllObjectsInScene();
        RemoveAllSports(allTaggedObjsInScene);
    }

    void Start()
    {
        currentSport = 0;
        currentGolfSport = (int)golfSports.iron;
        currentBaseballSport = (int)baseballSports.tball;
    }

    void ChangeSport(List<GameObject> objsInScene)
    {
        // The step of 1 always moves forward. VariableManager wraps the index from archery back to
        // golf.
        VariableManager.Instance.ChangeSport(1);
        currentSport = VariableManager.Instance.GetCurrentSport();

        RemoveAllSports(objsInScene);
        // The case numbers follow VariableManager's order: 0 golf, 1 baseball, 2 football, 3
        // archery. Each case shows the sport's fixed objects, meaning tags without "_Equip"; its
        // equipment waits for SpawnEquip.
        switch (currentSport)
        {
            case 0:
                currentGolfSport = (int)golfSports.iron; //set Golf to iron every time it's cycled away
                foreach (GameObject obj in objsInScene)
                    if (obj.tag.Contains("Golf") && !obj.tag.Contains("_Equip"))
                    {
                        obj.SetActive(true);
                    }

                break;

            case 1:
                // The baseball mode resets to T-ball on every switch, just as golf resets to the
                // iron.
                currentBaseballSport = (int)baseballSports.tball;
                foreach (GameObject obj in objsInScene)
                    if (obj.tag.Contains("Baseball") && !obj.tag.Contains("_Equip"))
                    {
                        obj.SetActive(true);
                    }

                break;

            case 2:
                foreach (GameObject obj in objsInScene)
                    if (obj.tag.Contains("Football") && !obj.tag.Contains("_Equip"))
                    {
                        obj.SetActive(true);
                    }

                break;

            case 3:
                foreach (GameObject obj in objsInScene)
                    if (obj.tag.Contains("Archery") && !obj.tag.Contains("_Equip"))
                    {
                        obj.SetActive(true);
                    }

                break;
        }
    }

    /// <summary>
    /// Only golf has variations. Each press deactivates the held club and moves iron to putter,
    /// putter to driver, then driver back to iron, whichever way dir points. The other sports
    /// ignore the press.
    /// </summary>
    void ChangeEquipment(int dir)
    {
        switch (currentSport)
        {
            case 0:
                switch (currentGolfSport)
                {
                    case (int)golfSports.iron:
                        // With nothing attached joint is null, and only the club steps on.
                        if (joint != null)
                            joint.gameObject.SetActive(false); //will discard the old attached object          
                        currentGolfSport++;
                        break;

                    case (int)golfSports.putter:
                        if (joint != null)
                            joint.gameObject.SetActive(false);
                        currentGolfSport++;
                        break;

                    case (int)golfSports.driver:
                        if (joint != null)
                            joint.gameObject.SetActive(false);
                        currentGolfSport = (int)golfSports.iron;
                        break;
                }
                break;

            case 1:
                break;

            case 2:
                break;

            case 3:
                break;
        }
    }

    void RemoveAllSports(List<GameObject> objsInScene)
    {
        // The held item is detached before hiding, so no joint stays linked to a hidden object.
        Destroy(joint);
        joint = null;
        // Tags are matched with Contains, so equipment tags that include a sport name are hidden
        // too.
        foreach (GameObject obj in objsInScene)
        {
            if (obj.tag.Contains("Golf"))
            {
                obj.SetActive(false);
            }
            else if (obj.tag.Contains("Baseball"))
            {
                obj.SetActive(false);
            }
            else if (obj.tag.Contains("Football"))
            {
                obj.SetActive(false);
            }
            else if (obj.tag.Contains("Archery"))
            {
                obj.SetActive(false);
            }
        }
    }

    List<GameObject> GetAllObjectsInScene()
    {
        List<GameObject> objectsInScene = new List<GameObject>();

        // FindObjectsOfTypeAll also returns inactive objects, which a scene search for active
        // objects would miss. It also returns assets and internal objects; the scene check and the
        // NotEditable flag filter those out.
        foreach (GameObject go in Resources.FindObjectsOfTypeAll(typeof(GameObject)) as GameObject[])
            if (go.scene == SceneManager.GetActiveScene() && (go.hideFlags & HideFlags.NotEditable) != HideFlags.NotEditable)
                objectsInScene.Add(go);
        return objectsInScene;
    }

    void UpdatePos(GameObject equip, Rigidbody equipAttachPoint)
    {
        // The item is snapped to the attachment point before the joint is made, so the joint holds
        // it in that pose.
        equip.transform.position = equipAttachPoint.transform.position;
        equip.transform.rotation = equipAttachPoint.transform.rotation;
        // A joint left on the item from an earlier spawn is replaced. Only the newest one is kept
        // in joint.
        Destroy(equip.GetComponent<FixedJoint>());
        joint = equip.AddComponent<FixedJoint>();
        joint.connectedBody = equipAttachPoint;
    }

    void SpawnEquip(List<GameObject> objsInScene)
    {
        // Every scene object is checked against the current sport. Any number of matching objects
        // are activated and attached.
        foreach (GameObject obj in objsInScene)
        {
            switch (currentSport)
            {
                case 0:
                    switch (currentGolfSport)
                    {
                        case (int)golfSports.iron:
                            if (obj.tag.Contains("_Iron"))
                            {
                                obj.SetActive(true);
                                UpdatePos(obj, _RgolfIronAttachmentPoint);
                            }
                            break;

                        case (int)golfSports.putter:
                            if (obj.tag.Contains("_Putter"))
                            {
                                obj.SetActive(true);
                                UpdatePos(obj, _RgolfPutterAttachmentPoint);
                            }
                            break;

                        case (int)golfSports.driver:
                            if (obj.tag.Contains("_Driver"))
                            {
                                obj.SetActive(true);
                                UpdatePos(obj, _RgolfDriverAttachmentPoint);
                            }
                            break;
                    }
                    break;

                case 1:
                    // The bat goes to the right hand in both baseball modes. Only T-ball also
                    // places a stand.
                    if (obj.tag.Contains("_Bat"))
                    {
                        obj.SetActive(true);
                        UpdatePos(obj, _RbaseballBatAttachmentPoint);
                    }

                    switch (currentBaseballSport)
                    {
                        case (int)baseballSports.tball:
                            if (obj.tag.Contains("_TballStand"))
                            {
                                obj.SetActive(true);
                                // The stand is placed at the player's position and turned upright,
                                // with no joint, so it does not follow the controller.
                                obj.transform.position = player.transform.position;
                                
                                obj.transform.rotation = Quaternion.identity;
                            }
                            break;
                        case (int)baseballSports.pitching:
                            break;
                    }
                    break;

                case 2:
                    // Football equipment is picked by the sport name plus "_Equip" rather than a
                    // specific item tag.
                    if (obj.tag.Contains("Football") && obj.tag.Contains("_Equip"))
                    {
                        obj.SetActive(true);
                        UpdatePos(obj, _RfootballAttachmentPoint);
                    }

                    break;

                case 3:
                    // The arrow goes to the left-hand point and the bow to the right. Both get
                    // joints, but only the one found later in the list stays in joint.
                    if (obj.tag.Contains("_Arrow"))
                    {
                        obj.SetActive(true);
                        UpdatePos(obj, _LarcheryArrowAttachmentPoint);
                    }
                    if (obj.tag.Contains("_Bow"))
                    {
                        obj.SetActive(true);
                        UpdatePos(obj, _RarcheryBowAttachmentPoint);
                    }
                    break;
            }
        }
    }

    void ThrowEquip()
    {
        // Needs joint to be set. The velocity comes from the SteamVR pose above the attachment
        // body.
        trackedObj = joint.connectedBody.GetComponentInParent<SteamVR_Behaviour_Pose>();

        Rigidbody equipRb = joint.gameObject.GetComponent<Rigidbody>();

        // DestroyImmediate removes the joint at once, so the velocities set below are not
        // overridden by a joint that is still attached.
        DestroyImmediate(joint);
        joint = null;
        // Pose velocities are local to the tracking origin and are turned into world space when an
        // origin or parent exists.
        Transform origin = trackedObj.origin ? trackedObj.origin : trackedObj.transform.parent;
        if (origin != null)
        {

            equipRb.velocity = origin.TransformVector(trackedObj.GetVelocity());
            equipRb.angularVelocity = origin.TransformVector(trackedObj.GetAngularVelocity());
        }
        else
        {
            equipRb.velocity = trackedObj.GetVelocity();
            equipRb.angularVelocity = trackedObj.GetAngularVelocity();
        }
    }

    void Update()
    {
        //Cycle through the sports
        if (m_BooleanAction_changeSport.stateDown)
        {
            List<GameObject> allTaggedObjsInScene = GetAllObjectsInScene();
            ChangeSport(allTaggedObjsInScene);
        }

        //Cycle through variations of the same sport, such as IronGolf, DriverGolf, PutterGolf
        if (m_BooleanAction_switchEquipRight.stateDown)
        {
            ChangeEquipment(1);
            // Destroy finishes later in the frame. Setting joint to null now lets the spawn check
            // below treat the hands as free in this same frame.
            Destroy(joint);
            joint = null;
        }
        else if (m_BooleanAction_switchEquipLeft.stateDown)
        {
            ChangeEquipment(-1);
            Destroy(joint);
            joint = null;
        }

        //Trigger to pick up the objects we want
        if ((joint == null) && (m_BooleanAction_spawnEquip.stateDown))
        {
            List<GameObject> allTaggedObjsInScene = GetAllObjectsInScene();
            SpawnEquip(allTaggedObjsInScene);
        }
    }
}
