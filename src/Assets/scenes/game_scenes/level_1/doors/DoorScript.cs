/*
 * Opens and closes a door when the player presses E inside its trigger, and can require the iron
 * key to do so. The trigger handlers show OpenDoorGUI and set PlayerIsInTrigger. Update reads that
 * flag and flips StateProp. The StateProp setter does the visible work: on a real change it turns
 * on the matching open or closed object. It then plays the door sound through an
 * AudioSourceManager that it finds on first use by the "Audio" tag.
 */
using UnityEngine;
using Assets.scenes.game_scenes.common_shit.Player;
using Assets.scenes.game_scenes.level_1._0Music;

namespace Assets.scenes.game_scenes.level_1.doors
{
    public class DoorScript : MonoBehaviour
    {
        public const AudioEnum DoorsAudioClipEnum = AudioEnum.Door;
        public bool RequiresKey;
        public GameObject OpenDoor;
        public GameObject ClosedDoor;
        /// <summary>
        /// Start writes this field directly instead of going through StateProp, so the first Closed
        /// value neither swaps objects nor plays a sound. The scene's door objects must already
        /// match it.
        /// </summary>
        public DoorStateEnum state;
        public DoorStateEnum StateProp {
            get { return state; }
            set
            {
                // Setting the same state again does nothing: no object is toggled and no sound
                // plays.
                if (state != value)
                {
                    state = value;
                    switch (state)
                    {
                        case DoorStateEnum.Opened:
                            OpenDoor.SetActive(true);
                            ClosedDoor.SetActive(false);
                            break;
                        case DoorStateEnum.Closed:
                            OpenDoor.SetActive(false);
                            ClosedDoor.SetActive(true);
                            break;
                        default:
                            throw new System.ArgumentOutOfRangeException();
                    }
                    OpenCloseSound.PlayAudioSource(AudioEnum.Door);
                }
            }
        }

        public GameObject OpenDoorGUI;
        public bool PlayerIsInTrigger;
        public AudioSourceManager openCloseSound;

        /// <summary>
        /// Found on first use on the object tagged "Audio"; a value assigned in the inspector is
        /// kept as it is.
        /// </summary>
        public AudioSourceManager OpenCloseSound
        {
            get
            {
                if (openCloseSound == null)
                {
                    openCloseSound = GameObject.FindWithTag("Audio").GetComponent<AudioSourceManager>();
                }
                return openCloseSound;
            }
        }

        // Use this for initialization
        void Start()
        {
            state = DoorStateEnum.Closed;
            PlayerIsInTrigger = false;
        }

        // Update is called once per frame
        void Update()
        {
            // GetKeyUp fires once, on release, so holding E toggles the door once and not on every
            // frame.
            if (PlayerIsInTrigger && Input.GetKeyUp(KeyCode.E))
            {
                if (RequiresKey)
                {
                    PlayerMoves playerMoves = GameObject.FindWithTag("Player").GetComponent<PlayerMoves>();
                    // Only the IronKey bit of the player's items is tested. Without it, the press
                    // is ignored and the door keeps its state.
                    if ((playerMoves.Items & PlayerItemsEnum.IronKey) != PlayerItemsEnum.IronKey)
                    {
                        return;
                    }
                }
                switch (StateProp)
                {
                    case DoorStateEnum.Opened:
                        StateProp = DoorStateEnum.Closed;
                        break;
                    case DoorStateEnum.Closed:
                        StateProp = DoorStateEnum.Opened;
                        break;
                    default:
                        throw new System.ArgumentOutOfRangeException();
                }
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
            OpenDoorGUI.SetActive(true);
            PlayerIsInTrigger = true;
        }

        /// <summary>
        /// Only the player leaving the trigger clears the flag.
        /// </summary>
        void OnTriggerExit2D(Collider2D other)
        {
            if (other.gameObject.tag != "Player")
            {
                return;
            }
            OpenDoorGUI.SetActive(false);
            PlayerIsInTrigger = false;
        }
    }
}
