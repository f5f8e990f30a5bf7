/*
 * Left or right offset choice, with None as the default value 0.
 */
namespace Fungus {
    public enum PositionOffset {
        None = 0,
        OffsetLeft,
        OffsetRight
    }
}
