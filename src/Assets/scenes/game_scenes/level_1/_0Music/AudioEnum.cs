using System;
using UnityEngine;

namespace Assets.scenes.game_scenes.level_1._0Music
{
    public enum AudioEnum
    {
        BUSTED = 1 << 0,
        HEAD_THE_BALL = 1 << 1,
        NYAN_CAT = 1 << 2,
    }

    /// <summary>
    /// Serializable so that AllMusic pairs can be set in the Inspector.
    /// </summary>
    [Serializable]
    public class AudioPair
    {
        public AudioEnum AudioEnum;
        public AudioClip Clip;
        public bool Loop;
    }
}
