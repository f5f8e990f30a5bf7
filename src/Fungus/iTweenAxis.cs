/*
 * Axis choice for a tween: none, or one of X, Y and Z.
 */
namespace Fungus {
    public enum iTweenAxis
    {
        None,
        X,
        Y,
        Z
    }
}
