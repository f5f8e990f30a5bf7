/*
 * Serializable settings for one car lane, edited in the inspector and read by the car spawner.
 */
using System;
using UnityEngine;

namespace Assets.scenes.game_scenes.level_1
{[Serializable]
    public class SpawnPointInfo
    {
        /// <summary>
        /// Unity does not serialize properties, so this flag lives only at runtime and the spawner
        /// drives it.
        /// </summary>
        public bool ReadyToSpawn { get; set; }
        public Transform StartPoint;
        public Transform EndPoint;
        public float SecondsToSpawn;
        public CarFacing CarFace;
    }
}
