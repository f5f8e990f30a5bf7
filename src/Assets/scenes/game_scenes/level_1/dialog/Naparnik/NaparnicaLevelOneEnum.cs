/*
 * Flag-marked dialog stages; FinishDialog's value 3 equals StartDialog | ShowedCameras combined.
 */
using System;

namespace Assets.scenes.game_scenes.level_1.dialog.Naparnik
{
    [Flags]
    public enum NaparnicaLevelOneEnum
    {
        None = 0,
        StartDialog = 1,
        ShowedCameras = 2,
        FinishDialog = 3
    }
}
