/*
 * Caches the Flowchart component on its own object when the scene starts, and makes sure that
 * object is active.
 */
using UnityEngine;
using Fungus;

namespace Assets.scenes.game_scenes.level_1.dialog
{
    public class StartDialog : MonoBehaviour
    {
        Flowchart fc;

        // Use this for initialization
        void Start()
        {
            gameObject.SetActive(true);
            fc = this.GetComponent<Flowchart>();
        }
    }
}
