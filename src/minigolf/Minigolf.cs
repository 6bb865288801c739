/*
 * Spawns one golf ball copy at the spawn point. Each frame, once the ball has left the spawn area,
 * it is turned red and moved to the Terrain layer.
 */
using UnityEngine;
using Valve.VR.InteractionSystem;
namespace minigolf
{
    public class Minigolf : MonoBehaviour
    {
        public GameObject player;
        public GameObject golfball;
        private GameObject golfballClone;
        public GameObject spawnPoint;
        private Collider spawnPointCollider;
      

        // Start is called before the first frame update
        void Start()
        {
            golfballClone = Instantiate(golfball);
            golfballClone.transform.position = spawnPoint.transform.position;
            spawnPointCollider = spawnPoint.GetComponent(typeof(Collider)) as Collider;
        }

        // Update is called once per frame
        void Update()
        {
            // Uses the ball's x and z at the spawn point's height, so only horizontal position
            // counts and a ball above the area stays inside.
            Vector3 realSpawnPosition = new Vector3(golfballClone.transform.position.x, spawnPoint.transform.position.y, golfballClone.transform.position.z);
            if (!spawnPointCollider.bounds.Contains(realSpawnPosition))
            {
                golfballClone.GetComponent<Renderer>().material.color = Color.red;
                golfballClone.layer = LayerMask.NameToLayer("Terrain");

            }
        }


    }
}
