/*
 * Sends the Fungus message "Podoshel_K_Enter_Guard" to the assigned flowchart whenever any
 * collider enters this trigger. It does not check whether that collider belongs to the player.
 */
using UnityEngine;
using Fungus;
namespace Assets.scenes.game_scenes.level_1.dialog.EnterGuard
{
    public class EnterGuard : MonoBehaviour
    {
        public Flowchart fc;
        // Use this for initialization
        void Start()
        {

        }

        void OnTriggerEnter2D(Collider2D other)
        {
            if (other == null ||
               other.gameObject == null)
            {
                return;
            }
            fc.SendFungusMessage("Podoshel_K_Enter_Guard");
        }
    }
}
