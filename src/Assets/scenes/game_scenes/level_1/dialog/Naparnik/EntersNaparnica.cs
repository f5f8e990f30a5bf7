/*
 * Runs the level-one partner conversation as a small state machine kept in State: None, then
 * StartDialog, then ShowedCameras. Each call to DialogBitch, triggered from the backstage area,
 * moves it on. The first call sends the opening Fungus message and pauses the player. Once that
 * block has stopped executing, the next call opens the camera view. After that, the cameras are
 * shown again until the player holds documents, and then the level-end message is sent. While the
 * cameras or the report are on screen, Update watches for Space to close the cameras or to load
 * the main menu.
 */
using UnityEngine;
using Fungus;
using Assets.scenes.game_scenes.common_shit.Player;

namespace Assets.scenes.game_scenes.level_1.dialog.Naparnik
{
    public class EntersNaparnica : MonoBehaviour
    {
        public Flowchart fc;
        public GameObject Otchet;
        public bool showingOchet;
        public GameObject playersprite;
        public GameObject playerlnatern;
        public bool showingCameras;
        public GameObject PlayerGO;
        public PlayerMoves Player;
        public NaparnicaLevelOneEnum State;
        public GameObject BackStage;
        Vector2 BackStagePosition;
        public GameObject InsiderCameras;
        public BackStageScript BackStageScript;
        void Start()
        {
            showingOchet = false;

            State = NaparnicaLevelOneEnum.None;

            showingCameras = false;
            BackStagePosition = BackStage.transform.position;
            PlayerGO = GameObject.FindWithTag("Player");
            // Start needs an object tagged "Player" that carries a PlayerMoves component. Both
            // references are cached for the dialog steps.
            Player = PlayerGO.GetComponent<PlayerMoves>();
        }

        // Update is called once per frame
        void Update()
        {
            if (showingOchet)
            {
                if (Input.GetKey(KeyCode.Space))
                {
                    // GetKey is true on every frame that Space is held, so this check repeats for
                    // as long as the key stays down.
                    Application.LoadLevel("main_menu_scene");
                }
            }
            if (showingCameras)
            {
                if (Input.GetKey(KeyCode.Space))
                {
                    NaparnicaHidesCameras();
                }
            }
        }

        public void DialogBitch()
        {
            if (State == NaparnicaLevelOneEnum.None)
            {
                fc.SendFungusMessage("Podoshel k naparnice");
                PlayerMoves playerMoves = PlayerGO.GetComponent<PlayerMoves>();
                playerMoves.PauseMoves();
                State = NaparnicaLevelOneEnum.StartDialog;
                return;
            }

            // The second step waits until the flowchart's selected block has finished. Entering
            // again in the middle of the dialog therefore does nothing.
            if (State == NaparnicaLevelOneEnum.StartDialog && !fc.selectedBlock.IsExecuting())
            {
                fc.SendFungusMessage("Finished_Look_Cameras");
                NaparnicaShowsCameras();
                BackStageScript.enabled = false;
                return;
            }

            if (State == NaparnicaLevelOneEnum.ShowedCameras &&
                (Player.Items & PlayerItemsEnum.Documents) != PlayerItemsEnum.Documents)
            {
                fc.SendFungusMessage("naparnica_shows_cameras_again");
                NaparnicaShowsCameras();
                return;
            }

            if (State == NaparnicaLevelOneEnum.ShowedCameras &&
                (Player.Items & PlayerItemsEnum.Documents) == PlayerItemsEnum.Documents)
            {
                fc.SendFungusMessage("finished_level");
            }
        }

        public void NaparnicaShowsCameras()
        {
            InsiderCameras.SetActive(true);
            showingCameras = true;
            // The player object is switched off while the camera view is up, and
            // NaparnicaHidesCameras switches it back on.
            PlayerGO.SetActive(false);
        }

        public void NaparnicaHidesCameras()
        {
            InsiderCameras.SetActive(false);
            showingCameras = false;
            PlayerGO.SetActive(true);
            Player.UnpauseMoves();
            State = NaparnicaLevelOneEnum.ShowedCameras;
            // Closing the cameras moves State to ShowedCameras and starts the backstage cooldown.
            // The next step then needs a fresh entry into the trigger after five seconds.
            BackStageScript.DisableDialogs();
        }

        /// <summary>
        /// Shows the report screen. The scene change itself happens in Update, which loads the main
        /// menu when Space is held.
        /// </summary>
        public void LoadLevel2()
        {
            ShowOrganizationProblems();
            Debug.Log("Load level 2");
        }

        private void ShowOrganizationProblems()
        {
            // GameObject.Find returns only active objects, so the HUD named "PanelItemsGUI" must
            // be active when this runs.
            GameObject hudObject = GameObject.Find("PanelItemsGUI");
            hudObject.SetActive(false);
            showingOchet = true;
            playersprite.gameObject.SetActive(false);
            playerlnatern.gameObject.SetActive(false);
            Otchet.SetActive(true);
        }
    }
}
