/*
 * Drives the player. FixedUpdate moves it from the Horizontal and Vertical axes, flips its sprite
 * and sets animator triggers, while Update turns the lantern child toward the mouse. Dead, Busted
 * and Pause are flags checked at the top of both loops. DieByCar and BustedByCops set the first
 * two, play a sound through the lazily found AudioSourceManager and show a panel after a delay;
 * from then on Space reloads "level_1". Start caches the sprite and feet children that FixedUpdate
 * uses.
 */
using System;
using System.Collections;
using Assets.scenes.game_scenes.common_shit.LightSystem;
using Assets.scenes.game_scenes.level_1._0Music;
using UnityEngine;
using Random = UnityEngine.Random;


namespace Assets.scenes.game_scenes.common_shit.Player
{
    public class PlayerMoves : MonoBehaviour
    {
        public float Speed;

        public GameObject LanternChild;

        public GameObject BustedPanel;
        public GameObject DeadByCarPanel;

        public bool Dead;
        public LayerMask layerMask;
        public LayerMask LanternMask;
        public Animator anim;

        public PlayerItemsEnum Items;
        public DynamicLight Lantern;

        public bool HasLantern;

        private GameObject sprite;

        private GameObject foots;

        private Vector3 spriteSizeRight;
        private Vector3 spriteSizeLeft;

        private bool Pause { get; set; }
        private bool Busted { get; set; }

        private AudioSourceManager _audio;
        /// <summary>
        /// On first use this looks up the object tagged "Audio" and caches its AudioSourceManager
        /// for later calls.
        /// </summary>
        private AudioSourceManager Audio
        {
            get
            {
                if (_audio == null)
                {
                    _audio = GameObject.FindWithTag("Audio").GetComponent<AudioSourceManager>();
                }
                return _audio;
            }
        }

        void Start()
        {
            Items = PlayerItemsEnum.None;
            Dead = false;
            Busted = false;
            Lantern.Layer = LanternMask;
            _facing = true;
            // Among direct children, one with a SpriteRenderer becomes the flipped sprite, and its
            // mirrored scale negates x, e.g. (2, 2, 1) gives (-2, 2, 1). A child named "Foots" is
            // taken only if it has no SpriteRenderer.
            foreach (Transform child in gameObject.transform)
            {
                if (child.GetComponent<SpriteRenderer>() != null)
                {
                    sprite = child.gameObject;
                    spriteSizeRight = sprite.gameObject.transform.localScale;
                    spriteSizeLeft = new Vector3(-spriteSizeRight.x, spriteSizeRight.y, spriteSizeRight.z);
                }
                else if (child.name == "Foots")
                {
                    foots = child.gameObject;
                }
            }
        }

        void Update()
        {
            // In either end state the only input read is Space, and the early return also stops
            // lantern aiming.
            if (Busted || Dead)
            {
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    Application.LoadLevel("level_1");
                }
                return;
            }

            if (Pause) return;
            if (Dead)
            {
                return;
            }

            var lookPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            var lookDir = (Vector2) (lookPos - transform.position);
            // Gives the mouse's angle from the player in degrees about z, e.g. an offset of (1, 1)
            // gives 45.
            var angle = Mathf.Atan2(lookDir.y, lookDir.x) * Mathf.Rad2Deg;
            LanternChild.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }

        /// <summary>
        /// Holds the last horizontal direction, true for right, so the sprite keeps its orientation
        /// while the axis reads zero.
        /// </summary>
        private bool _facing;

        void FixedUpdate()
        {
            if (Pause) return;
            if (Dead) return;
            if (Busted) return;

            var h = Input.GetAxis("Horizontal");
            if (h > 0)
            {
                sprite.transform.localScale = spriteSizeRight;
                _facing = true;
            }
            else if (h < 0)
            {
                sprite.transform.localScale = spriteSizeLeft;
                _facing = false;
            }
            else
            {
                if (_facing)
                {
                    sprite.transform.localScale = spriteSizeRight;
                }
                else
                {
                    sprite.transform.localScale = spriteSizeLeft;
                }
            }

            var v = Input.GetAxis("Vertical");

            // The axes are not normalised, so diagonal moves are faster; e.g. h = 1, v = 1, Speed
            // 5 and a 0.02 step give (0.1, 0.1).
            Vector2 moveTo = new Vector2(h, v) * Speed * Time.fixedDeltaTime;

            // Casts from the feet to where they would land. A hit on anything not tagged Player
            // cancels the whole step, animation triggers included, instead of sliding along the
            // obstacle.
            var hit = Physics2D.Linecast(foots.transform.position, (Vector2) foots.transform.position + moveTo, layerMask);
            if (hit.collider != null && hit.collider.tag != "Player")
            {
                return;
            }

            // A squared length above 0.0001 means a step longer than 0.01 units.
            if (moveTo.sqrMagnitude > 0.0001f)
            {
                anim.SetTrigger("move");
            }
            else
            {
                anim.SetTrigger("idle");
                anim.ResetTrigger("move");
            }

            transform.Translate(moveTo, Space.World);
        }

        public void DieByCar()
        {
            // The guard makes repeated hits do nothing. Setting Dead stops movement and switches
            // Update to waiting for Space.
            if (Dead) return;
            Dead = true;
            Audio.PlayAudioSource(AudioEnum.BUSTED);
            StartCoroutine(ShowDeadByCar());
            anim.SetTrigger("idle");
            anim.ResetTrigger("move");
            anim.SetTrigger("die_by_car");
        }

        IEnumerator ShowDeadByCar()
        {
            yield return new WaitForSeconds(5f);
            DeadByCarPanel.SetActive(true);
        }

        public void PauseMoves()
        {
            Pause = true;
            anim.SetTrigger("idle");
            anim.ResetTrigger("move");
            Lantern.gameObject.SetActive(false);
        }

        public void UnpauseMoves()
        {
            Pause = false;
            Lantern.gameObject.SetActive(true);
        }

        public void BustedByCops()
        {
            // Follows the same flow as DieByCar, but with the Busted flag, a 3 second delay and
            // the busted panel.
            if (Busted) return;
            Busted = true;
            Audio.PlayAudioSource(AudioEnum.BUSTED);
            StartCoroutine(ShowBustedList());
            anim.SetTrigger("idle");
            anim.ResetTrigger("move");
            anim.SetTrigger("die_by_car");
        }

        public IEnumerator ShowBustedList()
        {
            yield return new WaitForSeconds(3f);
            BustedPanel.SetActive(true);
        }

        public void GetItem(PlayerItemsEnum item)
        {
            // Bitwise OR adds the item to those already held, and it is recorded even if the UI
            // lookup below fails.
            Items = Items | item;
            // The UI icon is the GameObject named exactly as the enum value's text, and it is set
            // to opaque white.
            var imageGo = GameObject.Find(item.ToString());
            if (imageGo == null)
            {
                Debug.Log($"imageGo == null : {item}");
                return;
            }

            var img = imageGo.GetComponent<UnityEngine.UI.Image>();
            if (img == null)
            {
                Debug.Log($"img == null : {item}");
                return;
            }


            img.color = new Color(r: 1, g: 1, b: 1, a: 1);
        }
    }
}
