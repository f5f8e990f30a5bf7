/*
 * Lists three kinds of item as plain enum values, not as combinable flags.
 */
namespace Assets.scenes.game_scenes.common_shit.Player
{
    
    public enum ItemTypeEnum
    {
        KameraDisable,
        DoorOpener,
        Key,
    }
}
