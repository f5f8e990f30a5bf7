/*
 * Turns off this object's SpriteRenderer while the player is inside its trigger, and turns it back
 * on when the player leaves.
 */
using UnityEngine;

namespace Assets.scenes.game_scenes.level_1.rooms
{
    public class RoomHideScript : MonoBehaviour
    {
        private SpriteRenderer sprite;
        // Use this for initialization
        void Start()
        {
            sprite = GetComponent<SpriteRenderer>();
            // Start shows the sprite whatever its state was in the editor.
            sprite.enabled = true;
        }

        // Update is called once per frame
        void Update()
        {

        }

        void OnTriggerEnter2D(Collider2D other)
        {
            if (other == null ||
                other.gameObject == null ||
                other.gameObject.tag != "Player")
            {
                return;
            }

            sprite.enabled = false;
        }

        void OnTriggerExit2D(Collider2D other)
        {
            if (other == null ||
               other.gameObject == null ||
               other.gameObject.tag != "Player")
            {
                return;
            }

            sprite.enabled = true;
        }

        /// <summary>
        /// Stay repeats the hide on every physics step, so the sprite remains hidden for as long as
        /// the player stays inside, even if something else turned it back on.
        /// </summary>
        void OnTriggerStay2D(Collider2D other)
        {
            if (other == null ||
               other.gameObject == null ||
               other.gameObject.tag != "Player")
            {
                return;
            }
            sprite.enabled = false;
        }
    }
}
