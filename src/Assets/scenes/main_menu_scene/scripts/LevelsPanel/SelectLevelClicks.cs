/*
 * Handles clicks and hover on the level menu's buttons. A click loads the scene named level_ plus
 * the number. Hover and leave look up the object named level_ plus the given name and fire the
 * matching Animator trigger.
 */
using System;
using UnityEngine;
using Random = System.Random;


    namespace Assets.scenes.main_menu_scene.scripts.LevelsPanel
{
    public class SelectLevelClicks : MonoBehaviour
    {
        private void Start()
        {
         
        }
        
        private void Update()
        {
        }

        public void SelectLevelButtonClick(int level)
        {
            // For example, level 3 loads the scene "level_3".
            Application.LoadLevel("level_" + level);
        }

        public void OverLevelButton(string levelButtonName)
        {
            Debug.Log("OverLevelButton");
            var go = GameObject.Find("level_" + levelButtonName);
            // A missing object or Animator is logged and the call does nothing more.
            if (go == null)
            {
                Debug.Log(levelButtonName + "| go == null");
                return;
            }
            var anim = go.GetComponent<Animator>();
            if (anim == null)
            {
                Debug.Log("anim == null");
                return;
            }
            // Clearing the opposite trigger first keeps a still-pending mouse_left from firing
            // after mouse_over is consumed.
            anim.ResetTrigger("mouse_left");
            anim.SetTrigger("mouse_over");
        }

        public void MouseLeftButton(string levelButtonName)
        {
            Debug.Log("MouseLeftButton");
            var go = GameObject.Find("level_" + levelButtonName);
            if (go == null)
            {
                Debug.Log(levelButtonName + "| go == null");
                return;
            }
            var anim = go.GetComponent<Animator>();
            if (anim == null)
            {
                Debug.Log("anim == null");
                return;
            }
            anim.ResetTrigger("mouse_over");
            anim.SetTrigger("mouse_left");
        }
    }
}
