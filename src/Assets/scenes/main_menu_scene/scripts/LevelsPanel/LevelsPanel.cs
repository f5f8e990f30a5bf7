/*
 * Menu panel component that takes a fresh copy of the level list when it starts.
 */
using UnityEngine;

namespace Assets.scenes.main_menu_scene.scripts.LevelsPanel
{
    public class LevelsPanel : MonoBehaviour
    {
        public LevelsModel model;

        private void Start()
        {
            model = new LevelsModel();
        }
        
        private void Update()
        {
        }
    }
}
