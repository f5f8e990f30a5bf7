/*
 * Stage-wide display actions, from show and hide to dimming; None is 0.
 */
namespace Fungus {
    public enum StageDisplayType {
        None = 0,
        Show,
        Hide,
        Swap,
        MoveToFront,
        UndimAllPortraits,
        DimNonSpeakingPortraits
    }
}
