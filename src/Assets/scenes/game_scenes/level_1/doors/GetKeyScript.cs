/*
 * Lets the player pick up an item by pressing E inside its trigger. Entering sets Grabbable and,
 * on the first visit only, sends the Fungus message "first_visit_" followed by the ItemType name
 * to the first Flowchart found. Update then adds ItemType to the player's PlayerMoves and destroys
 * this pickup.
 */
using UnityEngine;
using Fungus;
using Assets.scenes.game_scenes.common_shit.Player;

namespace Assets.scenes.game_scenes.level_1.doors
{
    public class GetKeyScript : MonoBehaviour
    {
        public bool Grabbable;
        public bool Visited;

        public PlayerItemsEnum ItemType;

        // Use this for initialization
        void Start()
        {
            Grabbable = false;
            Visited = false;
        }

        // Update is called once per frame
        void Update()
        {
            if (Grabbable && Input.GetKeyUp(KeyCode.E))
            {
                PlayerMoves activatedPlayer = GameObject.FindWithTag("Player").GetComponent<PlayerMoves>();
                activatedPlayer.GetItem(ItemType);
                Destroy(gameObject);
            }
        }

        void OnTriggerEnter2D(Collider2D other)
        {
            if (other == null ||
               other.gameObject == null ||
               other.gameObject.tag != "Player")
            {
                return;
            }
            Grabbable = true;
            if (!Visited)
            {
                Flowchart flowchart = FindObjectOfType(typeof(Flowchart)) as Flowchart;
                if(flowchart == null)
                {
                    Debug.Log("novelka == null");
                    return;
                }
                // Enum ToString gives the member name, so an ItemType of IronKey sends
                // "first_visit_IronKey".
                flowchart.SendFungusMessage("first_visit_" + ItemType);
                // Visited is set only after the message has been sent. If no Flowchart exists, the
                // message is tried again on the next entry.
                Visited = true;
            }
        }

        /// <summary>
        /// Only the player leaving the trigger clears Grabbable.
        /// </summary>
        void OnTriggerExit2D(Collider2D other)
        {
            if (other.gameObject.tag != "Player")
            {
                return;
            }
            Grabbable = false;
        }
    }
}
