using System.Collections.Generic;
using Assets.scenes.game_scenes.level_1._0Music;
using UnityEngine;

namespace Assets.scenes.game_scenes.common_shit.Player
{
    public class UsableItem
    {
        public string Name;
        public ItemTypeEnum UsageType;
    }

    /// <summary>
    /// This holds only the list, and picking up an item goes through PlayerMoves.GetItem.
    /// </summary>
    public class PlayerItems : MonoBehaviour
    {
        public List<UsableItem> items;

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
        }
    }
}
