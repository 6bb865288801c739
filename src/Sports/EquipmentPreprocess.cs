/*
 * Before the first frame, makes one copy of most assigned equipment prefabs and wires the archery
 * copies together: the bow copy gets the left and right hand arrow attach points, and the arrow
 * copy is then given to that bow. The tee, golf ball and baseball fields are not spawned here.
 */
using UnityEngine;

namespace Sports
{
    public class EquipmentPreprocess : MonoBehaviour
    {
        public GameObject lArrowAttach;
        public GameObject rArrowAttach;
        /* Golf */
        [Header("Golf")]
        public GameObject _golfIron;
        public GameObject _golfPutter;
        public GameObject _golfDriver;
        public GameObject _tee;
        public GameObject _golfball;
        /* Baseball */
        [Header("Baseball")]
        public GameObject _baseballBat;
        public GameObject _sharkShooter;
        public GameObject _pitchingTarget;
        public GameObject _baseball;
        public GameObject _tballStand;
        /* Football */
        [Header("Football")]
        public GameObject _football;
        /* Archery */
        [Header("Archery")]
        public GameObject _archeryBow;
        public GameObject _archeryArrow;

        /// <summary>
        /// Set when the bow is spawned and read when the arrow is spawned, so Awake must keep the
        /// bow call before the arrow call or the arrow has no bow to attach to.
        /// </summary>
        private Bow bowClone;

        // Start is called before the first frame update
        void Awake()
        {
            /* Golf */
            SpawnEquip(_golfIron);
            SpawnEquip(_golfPutter);
            SpawnEquip(_golfDriver);
            /* Baseball */
            SpawnEquip(_baseballBat);
            SpawnEquip(_sharkShooter);
            SpawnEquip(_pitchingTarget);
            SpawnEquip(_tballStand);
            /* Football */
            SpawnEquip(_football);
            /* Archery */
            SpawnEquip(_archeryBow);
            SpawnEquip(_archeryArrow);
        }

        void SpawnEquip(GameObject equip)
        {
            GameObject newEquip = Instantiate(equip);

            // Compares the prefab passed in, not the clone, to tell which equipment this is.
            if (equip == _archeryBow)
            {
                bowClone = newEquip.GetComponent<Bow>();
                // The scene's hand attach objects go to the clone's Bow, not to the prefab.
                newEquip.GetComponent<Bow>().lHandArrowAttach = lArrowAttach;
                newEquip.GetComponent<Bow>().rHandArrowAttach = rArrowAttach;

            }
            // The bow is spawned before the arrow, so its clone is there to take the arrow clone.
            if (equip == _archeryArrow)
            {
                bowClone.arrow = newEquip.GetComponent<Arrow>();
            }

        }
    }
}
