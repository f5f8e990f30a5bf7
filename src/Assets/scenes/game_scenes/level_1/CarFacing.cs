/*
 * Two values for horizontal facing: travel left-to-right or right-to-left.
 */
using UnityEngine;

namespace Assets.scenes.game_scenes.level_1
{
    public enum CarFacing
    {
        LeftToRight,RightToLeft
    }
}
