/*
 * Six comparison kinds: equal, not equal and four orderings.
 */
namespace Fungus {
    public enum CompareOperator {
        Equals,
        NotEquals,
        LessThan,
        GreaterThan,
        LessThanOrEquals,
        GreaterThanOrEquals
    }
}
