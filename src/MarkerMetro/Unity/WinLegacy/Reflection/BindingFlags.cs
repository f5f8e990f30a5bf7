using System;

namespace MarkerMetro.Unity.WinLegacy.Reflection {
    /// <summary>
    /// The values are written out explicitly, each its own bit from Public 1 to IgnoreCase 128, so
    /// that they combine.
    /// </summary>
    [Flags]
    public enum BindingFlags {
        Default = 0,
        Public = 1,
        Instance = 2,
        InvokeMethod = 4,
        NonPublic = 8,
        Static = 16,
        FlattenHierarchy = 32,
        DeclaredOnly = 64,
        IgnoreCase = 128,
    }
}
