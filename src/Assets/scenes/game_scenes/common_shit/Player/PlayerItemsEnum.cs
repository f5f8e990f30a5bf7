using System;

namespace Assets.scenes.game_scenes.common_shit.Player
{
    /// <summary>
    /// Power-of-two values let items combine in one field; IronKey | Pizza is 5.
    /// These are bit flags, so each item needs its own power of two.
    /// </summary>
    [Flags]
    public enum PlayerItemsEnum
    {
        None = 0,
        IronKey = 1,
        ElectroKey = 2,
        Pizza = 4,
        Documents = 8,
        Key = 1 << 4
    }
}
