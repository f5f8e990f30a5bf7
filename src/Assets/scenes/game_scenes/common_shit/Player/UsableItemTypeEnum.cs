namespace Assets.scenes.game_scenes.common_shit.Player
{
    public enum ItemTypeEnum
    {
        Key,
    }

    /// <summary>
    /// These are bit flags, so each item needs its own power of two.
    /// </summary>
    public enum PlayerItemsEnum
    {
        None = 0,
        Key = 1 << 0,

    }
}
