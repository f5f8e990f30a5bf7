/*
 * Sound identifiers, plus a serializable pairing of one identifier with its clip and loop flag, so
 * lists of pairs can be filled in the Unity inspector.
 */
using System;
using UnityEngine;

namespace Assets.scenes.game_scenes.level_1._0Music
{
    public enum AudioEnum
    {
        Avtobus,     
        TakeKeys,
        Door,
        Keyboard,
        KeyboardLong,
        DocumentsFolder,
        Printer,
        WorkInOffice,
        ServerRoom,
        Photo,
        BUSTED,
        HEAD_THE_BALL,
        NYAN_CAT,
    }

    [Serializable]
    public class AudioPair
    {
        public AudioEnum AudioEnum;
        public AudioClip Clip;
        public bool Loop;
    }
}
