/*
 * Moves a spawned car in a straight line from a start point toward an end point, and kills the
 * player on contact. SetPositions must be called first. It stores the points, works out the unit
 * direction and turns each child DynamicLight to face that way. Only then does it set the flag
 * that lets FixedUpdate move the car. FixedUpdate steps the car each physics tick and destroys it
 * once it is within one unit of the end point. The trigger handler finds the player by name,
 * caches it, and calls PlayerMoves.DieByCar.
 */
using Assets.scenes.game_scenes.common_shit.LightSystem;
using UnityEngine;

namespace Assets.scenes.game_scenes.level_1
{
    public class CarMovesScript : MonoBehaviour
    {
        private Vector2 StartVector;
        private Vector2 EndVector;
        private Vector2 MovesDeltaVector;
        /// <summary>
        /// Stays false until SetPositions has run, so a car that has no points set does not move.
        /// </summary>
        private bool readytoGo;

        public float Speed;

        private GameObject player;
        /// <summary>
        /// Finds the object named "Player" on the first read and caches it. Unity reports a
        /// destroyed object as null, so a read after the player is destroyed searches again.
        /// </summary>
        private GameObject Player
        {
            get
            {
                if (player == null)
                {
                    player = GameObject.Find("Player");
                }
                return player;
            }
            set { player = value; }
        }

        // Use this for initialization
        private void Start()
        {

        }

        public void SetPositions(Vector2 start, Vector2 end)
        {
            StartVector = start;
            EndVector = end;
            // Normalized so that Speed alone sets the units per second. For a start of (0,0) and
            // an end of (10,0), the direction is (1,0).
            MovesDeltaVector = (EndVector - StartVector).normalized;
            var lights = GetComponentsInChildren<DynamicLight>();
            if (lights != null || lights.Length > 0)
            {
                foreach (DynamicLight light in lights)
                {
                    // Lights turn to -90 degrees for rightward travel and to +90 for leftward
                    // travel. A purely vertical direction (x == 0) leaves their rotation as it is.
                    if (MovesDeltaVector.x > 0)
                    {
                        light.gameObject.transform.localRotation = Quaternion.Euler(0, 0, -90);
                    }
                    else if (MovesDeltaVector.x < 0)
                    {
                        light.gameObject.transform.localRotation = Quaternion.Euler(0, 0, 90);
                    }
                }
            }
            readytoGo = true;
        }

        private void FixedUpdate()
        {
            if (!readytoGo) return;
            // Translate works in local space, but its direction ignores scale, so the spawner's
            // x-mirroring flips only the sprite and not the path.
            transform.Translate(Speed * MovesDeltaVector * Time.fixedDeltaTime);
            // A squared distance under 1 means the car is within one unit of the end point, and no
            // square root is needed. The car is removed inside that radius because fixed steps
            // rarely land exactly on the point.
            if ((EndVector - (Vector2)transform.position).sqrMagnitude < 1)
            {
                Destroy(gameObject);
            }
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            // Only a collider on an object named exactly "Player" counts; every other object
            // passes through unharmed.
            if (other == null || other.gameObject == null || other.gameObject.name != "Player")
            {
                return;
            }
            if (Player == null)
            {
                Debug.Log("Player == null");
                return;
            }
            if (Player.GetComponent<common_shit.Player.PlayerMoves>() == null)
            {
                Debug.Log("Player.name = " + Player.name);
                Debug.Log("Player.GetComponent<PlayerMoves>() == null");
                return;
            }
            Player.GetComponent<common_shit.Player.PlayerMoves>().DieByCar();
        }

        void OnCollisionEnter2D(Collision2D coll)
        {
            Debug.Log("Coll");
        }
    }
}
