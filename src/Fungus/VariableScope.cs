/*
 * Two visibility levels, with Private as the default value 0.
 */
namespace Fungus {
    public enum VariableScope {
        Private,
        Public,
    }
}
