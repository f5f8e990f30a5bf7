/*
 * Portrait display actions; None is explicitly 0 and the rest follow in order.
 */
namespace Fungus {
    public enum DisplayType {
        None = 0,
        Show,
        Hide,
        Replace,
        MoveToFront
    }
}
