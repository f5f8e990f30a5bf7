/*
 * Four directions for guard movement: left, right, up and down.
 */
using UnityEngine;

namespace Assets.scenes.game_scenes.level_1.dialog.EnterGuard
{
    public enum GuardMoveDirectionEnum
    {
        Left,
        Right,
        Up,
        Down
    }
}
