/*
 * Walks a guard around a loop of waypoints taken from the children of MovePointsParent. The guard
 * pauses at waypoints named "smoke" and catches the player by sight or by touch. Each FixedUpdate,
 * unless the guard is smoking, Moves steps it toward the current waypoint and returns the offset
 * still left. FixedUpdate reduces that offset to one of four directions, and FindPlayer casts
 * three short lines that way. A line that hits the player, or the player entering the trigger,
 * calls PlayerMoves.BustedByCops. A sighting also sets Speed to zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Assets.scenes.game_scenes.common_shit.Player;

namespace Assets.scenes.game_scenes.level_1.dialog.EnterGuard
{
    public class SmokeGuard : MonoBehaviour
    {
        public const string smokePointName = "smoke";
        public const float Range = 5;

        public GameObject MovePointsParent;
        /// <summary>
        /// Filled in Start from the children of MovePointsParent in hierarchy order, which is also
        /// the patrol order.
        /// </summary>
        public Vector2[] movepoints;
        /// <summary>
        /// Start adds each smoke waypoint's position to whatever the list already holds.
        /// </summary>
        public List<Vector2> smokepoints;
        /// <summary>
        /// Index into movepoints of the waypoint being walked to. It wraps back to 0 after the last
        /// one.
        /// </summary>
        private int moveindex;
        public GameObject StepsPositionGameObject;
        public float Speed;
        public float SmokingTime = 10;
        private bool smoking;
        public LayerMask PlayerAndWallsLayerMask;
        public LayerMask WallsMask;
        // Use this for initialization
        void Start()
        {
            smoking = false;
            // If either reference is missing, setup stops early and movepoints is left unfilled.
            if (MovePointsParent == null)
            {
                Debug.Log("MovePointsGameObjects == null");
                return;
            }
            if (StepsPositionGameObject == null)
            {
                Debug.Log("StepsPositionGameObject == null");
                return;
            }
            movepoints = new Vector2[MovePointsParent.transform.childCount];
            int i = 0;
            foreach (Transform t in MovePointsParent.transform)
            {
                movepoints[i] = t.transform.position;
                ++i;
                // The name check ignores case, so "Smoke" and "SMOKE" also mark a smoke stop.
                if (t.name.ToLower() == smokePointName)
                {
                    smokepoints.Add(t.transform.position);
                }
            }
            moveindex = 0;
        }

        private void FixedUpdate()
        {
            if (smoking) return;
            Vector2 dif = Moves();
            GuardMoveDirectionEnum direction;
            // The offset snaps to a direction only when one axis is within 0.1 of zero and the
            // other is larger than 0.1 in size. For example, (0.05, 2) is Up and (-3, 0.02) is
            // Left. A diagonal offset such as (1, 1), or the zero vector that Moves returns on
            // arrival, skips the player check for that tick.
            if (dif.x < 0.1f && dif.x > -0.1f && dif.y > 0.1f)
            {
                direction = GuardMoveDirectionEnum.Up;
            }
            else if (dif.x < 0.1f && dif.x > -0.1f && dif.y < -0.1f)
            {
                direction = GuardMoveDirectionEnum.Down;
            }
            else if (dif.x > 0.1f && dif.y > -0.1f && dif.y < 0.1f)
            {
                direction = GuardMoveDirectionEnum.Right;
            }
            else if (dif.x < -0.1f && dif.y > -0.1f && dif.y < 0.1f)
            {
                direction = GuardMoveDirectionEnum.Left;
            }
            else
            {
                return;
            }
            FindPlayer(dif, direction);
        }

        private Vector3 MoveAroundPointWithAngle(Vector3 wantedP, Vector3 aroundP, float angle)
        {
            var quaternion = Quaternion.LookRotation(wantedP - aroundP);
            var result = quaternion * wantedP;
            return result;
        }

        private void FindPlayer(Vector2 dif, GuardMoveDirectionEnum direction)
        {
            // The three end points lie 3 units ahead, offset sideways by +0.3, 0 and -0.3.
            // Together they give a narrow cone of sight in the facing direction.
            var rayEndPoints = new List<Vector2>();
            switch (direction)
            {
                case GuardMoveDirectionEnum.Left:
                {
                    rayEndPoints.Add(transform.position + new Vector3(-3, 0.3f));
                    rayEndPoints.Add(transform.position + new Vector3(-3, 0));
                    rayEndPoints.Add(transform.position + new Vector3(-3, -0.3f));
                    break;
                }
                case GuardMoveDirectionEnum.Right:
                {
                    rayEndPoints.Add(transform.position + new Vector3(3, 0.3f));
                    rayEndPoints.Add(transform.position + new Vector3(3, 0));
                    rayEndPoints.Add(transform.position + new Vector3(3, -0.3f));
                    break;
                }
                case GuardMoveDirectionEnum.Up:
                {
                    rayEndPoints.Add(transform.position + new Vector3(0.3f, 3));
                    rayEndPoints.Add(transform.position + new Vector3(0, 3));
                    rayEndPoints.Add(transform.position + new Vector3(-0.3f, 3));
                    break;
                }
                case GuardMoveDirectionEnum.Down:
                {
                    rayEndPoints.Add(transform.position + new Vector3(0.3f, -3));
                    rayEndPoints.Add(transform.position + new Vector3(0, -3));
                    rayEndPoints.Add(transform.position + new Vector3(-0.3f, -3));
                    break;
                }
            }
            foreach (Vector2 v in rayEndPoints)
            {
                Vector2 startPosition = transform.position;
                Vector2 endPosition = v;
                // The mask includes walls, so a wall between the guard and the player is hit first
                // and blocks the sighting. Only a first hit tagged "Player" counts.
                var hit = Physics2D.Linecast(startPosition, endPosition, PlayerAndWallsLayerMask);
                if (hit.collider == null ||
                    hit.collider.gameObject == null ||
                    hit.collider.gameObject.tag != "Player")
                {
                    continue;
                }
                PlayerMoves player = hit.collider.gameObject.GetComponent<PlayerMoves>();
                if (player == null)
                {
                    Debug.Log("player == null");
                }
                else
                {
                    BustedByCops(player);
                    StopMoves();
                }
            }
        }

        private void StopMoves()
        {
            Speed = 0;
        }

        /// <summary>
        /// Compares StepsPositionGameObject's position with the waypoint, while the guard's own
        /// transform is what moves. On arrival it starts smoking if a smoke point is there, moves
        /// on to the next waypoint and returns zero. Otherwise it checks the next step for walls,
        /// faces the sprite along x, translates by Speed × fixedDeltaTime and returns the whole
        /// remaining offset, not the step.
        /// </summary>
        private Vector2 Moves()
        {
            var position = new Vector2(StepsPositionGameObject.transform.position.x, StepsPositionGameObject.transform.position.y);
            var targetposition = movepoints[moveindex];
            var newDir = (targetposition - position);
            // A squared distance under 0.01 means the guard is within 0.1 units of the waypoint.
            if (newDir.sqrMagnitude < 0.01f)
            {
                foreach (Vector2 v in smokepoints)
                {
                    if ((v - position).sqrMagnitude < 0.01f)
                    {
                        smoking = true;
                        StartCoroutine(StartSmoking());
                    }
                }
                moveindex++;
                // With 4 waypoints, index 3 goes up to 4 and the modulo wraps it to 0, which
                // closes the loop.
                moveindex %= movepoints.Length;
                return new Vector2();
            }
            else
            {
                // The cast covers only this tick's step. With Speed 2 and a fixed step of 0.02 s,
                // that is 0.04 units. A wall within that span makes the guard give up this
                // waypoint and head for the next one.
                var hit = Physics2D.Linecast(position, position + newDir.normalized * Speed * Time.fixedDeltaTime, WallsMask);
                if (hit.collider != null)
                {
                    moveindex++;
                    moveindex %= movepoints.Length;
                    return new Vector2();
                }
                var scale = transform.localScale;
                // An x offset of exactly zero also counts as facing left (scale -1).
                if (newDir.x > 0)
                {
                    scale.x = 1;
                }
                else
                {
                    scale.x = -1;
                }
                transform.localScale = scale;
                transform.Translate(newDir.normalized * Speed * Time.fixedDeltaTime);
                return newDir;
            }
        }

        /// <summary>
        /// While smoking is true, FixedUpdate skips both movement and the sight check. After
        /// SmokingTime seconds the patrol resumes toward the next waypoint, because moveindex was
        /// already advanced on arrival.
        /// </summary>
        private IEnumerator StartSmoking()
        {
            yield return new WaitForSeconds(SmokingTime);
            smoking = false;
        }

        void OnTriggerEnter2D(Collider2D other)
        {
            if (other == null ||
               other.gameObject == null)
            {
                return;
            }
            // Touching the guard busts the player even while the guard is smoking or facing away.
            if (other.gameObject.tag == "Player")
            {
                PlayerMoves player = other.GetComponent<PlayerMoves>();
                if (player == null)
                {
                    Debug.Log("player == null");
                    return;
                }
                player.BustedByCops();
            }
        }

        /// <summary>
        /// Passes the catch on to PlayerMoves.BustedByCops only when that component's object
        /// carries the "Player" tag.
        /// </summary>
        public void BustedByCops(PlayerMoves playerMoves)
        {
            if (playerMoves.tag != "Player")
            {
                Debug.Log("player.tag != Player");
                return;
            }
            PlayerMoves player = playerMoves.GetComponent<PlayerMoves>();
            if (player == null)
            {
                Debug.Log("player == null");
                return;
            }
            player.BustedByCops();
        }
    }
}
