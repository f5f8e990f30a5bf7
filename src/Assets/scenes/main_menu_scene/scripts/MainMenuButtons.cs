/*
 * Handles the main menu buttons. Continue jumps straight to a level and Exit quits. Start, Options
 * and Credits each show one of three panels and hide the other two, so only one is active at a
 * time.
 */
using System;
using Assets.scenes.main_menu_scene.scripts.LevelsPanel;
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;


    namespace Assets.scenes.main_menu_scene.scripts
{
    public class MainMenuButtons : MonoBehaviour
    {
        public Button ContinueButton;
        public GameObject LevelsPanel;
        public GameObject OptionsPanel;
        public GameObject CreditsPanel;

        private void Start()
        {
         
        }
        
        public void ContinueButtonClick()
        {
            // A new LevelsModel copies the static list. FindLast returns the last Opened entry in
            // list order; with the starting states only level 1 is Opened, giving "level_1".
            // Finished levels never match.
            var level = new LevelsModel().Levels.FindLast(x => x.OpenState == LevelState.Opened);
            Application.LoadLevel("level_" + level.Id);
        }

        public void StartButtonClick()
        {
            LevelsPanel.SetActive(true);
            OptionsPanel.SetActive(false);
            CreditsPanel.SetActive(false);
        }

        public void OptionsButtonClick()
        {
            LevelsPanel.SetActive(false);
            OptionsPanel.SetActive(true);
            CreditsPanel.SetActive(false);
        }

        public void CreditsButtonClick()
        {
            LevelsPanel.SetActive(false);
            OptionsPanel.SetActive(false);
            CreditsPanel.SetActive(true);
        }

        public void ExitButtonClick()
        {
            Application.Quit();
        }
    }
}
