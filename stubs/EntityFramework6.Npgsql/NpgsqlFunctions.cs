// Stand-in for EntityFramework6.Npgsql (not served): the PostgreSQL full-text search and cast
// functions that LINQ to Entities queries call; each maps to a function of the provider manifest and
// is translated by the provider's SQL generator (to_tsvector, plainto_tsquery, @@, numnode, casts).
using System;
using System.Data.Entity;

namespace Npgsql
{
    public static class NpgsqlTextFunctions
    {
        [DbFunction("Npgsql", "to_tsvector")]
        public static string ToTsVector(string config, string document) => throw Unsupported();

        [DbFunction("Npgsql", "to_tsvector")]
        public static string ToTsVector(string document) => throw Unsupported();

        [DbFunction("Npgsql", "to_tsquery")]
        public static string ToTsQuery(string config, string query) => throw Unsupported();

        [DbFunction("Npgsql", "plainto_tsquery")]
        public static string PlainToTsQuery(string config, string query) => throw Unsupported();

        [DbFunction("Npgsql", "plainto_tsquery")]
        public static string PlainToTsQuery(string query) => throw Unsupported();

        /// <summary>The text read as a tsquery (a cast, not a parse of words).</summary>
        [DbFunction("Npgsql", "as_tsquery")]
        public static string AsTsQuery(string query) => throw Unsupported();

        [DbFunction("Npgsql", "as_tsvector")]
        public static string AsTsVector(string vector) => throw Unsupported();

        /// <summary>vector @@ query.</summary>
        [DbFunction("Npgsql", "match")]
        public static bool Match(string vector, string query) => throw Unsupported();

        /// <summary>The number of lexemes and operators in the query; 0 for a query of stop words only.</summary>
        [DbFunction("Npgsql", "numnode")]
        public static int NumNode(string query) => throw Unsupported();

        internal static Exception Unsupported() => new NotSupportedException("Only for LINQ to Entities queries.");
    }

    public static class NpgsqlTypeFunctions
    {
        /// <summary>CAST(value AS type), the type given as a constant name such as "text".</summary>
        [DbFunction("Npgsql", "cast")]
        public static string Cast(string value, string type) => throw NpgsqlTextFunctions.Unsupported();
    }
}
