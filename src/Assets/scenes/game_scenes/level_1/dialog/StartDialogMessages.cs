/*
 * Dialog message keys held as string constants; the first uses spaces and the rest use
 * underscores, so each must be matched exactly as written.
 */
namespace Assets.scenes.game_scenes.level_1.dialog
{
    public static class StartDialogMessages
    {
        public const string PodoShelKNaparnice = "Podoshel k naparnice";
        public const string FinishedLookCameras = "Finished_Look_Cameras";
        public const string PodoshelKEnterGuard = "Podoshel_K_Enter_Guard";
        public const string SnowaPodoshelKEnterGuard = "Snowa_Podoshel_K_Enter_Guard";
    }
}
