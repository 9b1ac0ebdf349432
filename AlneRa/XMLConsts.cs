/*
 * Declares three small enums, and Localize and Cardinality use Unknown as their zero default.
 */
using System;

namespace AlneRa
{
    internal enum Policy
    {
        Unrestricted,
        Inclusive
    }

    internal enum Localize
    {
        Unknown,
        No,
        Yes,
    }

    internal enum Cardinality
    {
        Unknown,
        Single,
        Multiple
    }
}
