/*
 * Horizontal facing choice, with None as the default value 0.
 */
namespace Fungus {
    public enum FacingDirection {
        None,
        Left,
        Right
    }
}
