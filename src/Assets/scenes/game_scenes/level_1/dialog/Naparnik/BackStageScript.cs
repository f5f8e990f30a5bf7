/*
 * A trigger that starts the partner dialog when the player walks in, then stays quiet for a while.
 * On entry while ready, it calls EntersNaparnica.DialogBitch and registers itself with that
 * object. DisableDialogs, called when the camera view closes, hides BackStageSprite and clears
 * ready. EnableDialogs restores both after five seconds.
 */
using UnityEngine;
using System.Collections;

namespace Assets.scenes.game_scenes.level_1.dialog.Naparnik
{
    public class BackStageScript : MonoBehaviour
    {
        public bool ready;
        public EntersNaparnica Naparnica;
        public GameObject BackStageSprite;
        // Use this for initialization
        void Start()
        {
            ready = true;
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
            if (ready)
            {
                Naparnica.DialogBitch();
                Naparnica.BackStageScript = this;
            }
        }

        public void DisableDialogs()
        {
            BackStageSprite.SetActive(false);
            ready = false;
            StartCoroutine(EnableDialogs());
        }

        public IEnumerator EnableDialogs()
        {
            yield return new WaitForSeconds(5);
            BackStageSprite.SetActive(true);
            ready = true;
        }
    }
}
