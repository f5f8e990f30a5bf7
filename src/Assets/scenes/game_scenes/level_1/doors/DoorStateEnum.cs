/*
 * Two door states, open and closed, with Opened as the default value 0.
 */
namespace Assets.scenes.game_scenes.level_1.doors
{
    public enum DoorStateEnum
    {
        Opened,
        Closed
    }
}
