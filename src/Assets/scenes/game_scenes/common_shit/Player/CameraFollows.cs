/*
 * Keeps the main orthographic camera centred on the player, but near a level border it freezes the
 * axis on which that border is close. Start must run first. It takes the first object tagged
 * "Player" that has a PlayerMoves component, stores the camera's half-extents, and collects the
 * direct children of LevelBordersParent as borders. LateUpdate then places the camera after the
 * frame's movement.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.scenes.game_scenes.common_shit.Player
{
    public class CameraFollows : MonoBehaviour
    {
        private GameObject player;
        public GameObject LevelBordersParent;
        public List<GameObject> LevelBord;
        public float Forward = 10;
        public float SmoothTime = 0.05f;
        private Vector3 lastUpdatePos;
        private Vector2 cameraSize;

        // Use this for initialization
        void Start()
        {

            var objs = GameObject.FindGameObjectsWithTag("Player");
            // orthographicSize is half the view height, and multiplying by aspect gives half the
            // width; e.g. size 5 and aspect 1.6 give cameraSize (8, 5).
            var camY = Camera.main.orthographicSize;
            var camX = camY * Camera.main.aspect;
            cameraSize = new Vector2(camX, camY);
            foreach (GameObject o in objs)
            {
                if (o.GetComponent<PlayerMoves>() != null)
                {
                    player = o;
                    break;
                }
            }

            LevelBord = new List<GameObject>();
            foreach (Transform o in LevelBordersParent.transform)
            {
                LevelBord.Add(o.gameObject);
            }

            if (player == null)
            {
                Debug.LogError("player == null");
                return;
            }
        }

        void LateUpdate()
        {
            Vector3 oldPos = transform.position;
            Vector3 newPos = player.transform.position;

            // Away from every border the camera follows the player. Near a border on x, camera x holds
            // and y tracks, and on y the reverse. Later borders overwrite earlier ones.
            transform.position = new Vector3(newPos.x, newPos.y, -100);
            foreach (var lb in LevelBord)
            {
                if (Mathf.Abs(lb.transform.position.x - newPos.x) < cameraSize.x)
                {
                    transform.position = new Vector3(oldPos.x, newPos.y, -100);
                }

                // Both tests can pass for one border, and this later assignment then wins, so x
                // follows the player and y holds.
                if (Mathf.Abs(lb.transform.position.y - newPos.y) < cameraSize.y)
                {
                    transform.position = new Vector3(newPos.x, oldPos.y, -100);
                }
            }
        }
    }
}
