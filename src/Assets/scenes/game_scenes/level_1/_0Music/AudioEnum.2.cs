namespace Assets.scenes.game_scenes.level_1._0Music
{
    /// <summary>
    /// Avtobus is 0, so an unset AudioEnum field reads as Avtobus.
    /// </summary>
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
        BUSTED
    }
}
