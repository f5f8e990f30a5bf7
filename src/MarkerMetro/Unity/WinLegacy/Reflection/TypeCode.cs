/*
 * Members take consecutive values from 0 in declared order, so Byte is 0 and Object is 17; numeric
 * casts follow this order.
 */
namespace MarkerMetro.Unity.WinLegacy.Reflection {
    public enum TypeCode {
        Byte,
        Int16,
        Int32,
        Int64,
        SByte,
        UInt16,
        UInt32,
        UInt64,
        Single,
        Double,
        Char,
        Boolean,
        String,
        DateTime,
        Decimal,
        Empty,
        DBNull,
        Object,
    }
}
