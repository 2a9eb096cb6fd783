/*
 * Supplies the default schema name: "Interoperability" from nameof, lowercased.
 */
using System;

namespace Tallarel.Interoperability.DataContext
{
    public class Config
    {
        public static string DefaultSchema { get; } = nameof(Interoperability).ToLower();
    }
}
