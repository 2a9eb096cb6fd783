// Stand-in for Microsoft.Owin's PathString, QueryString and HostString (the package is not served
// here). A PathString holds the unescaped path and prints escaped; a QueryString holds the escaped
// query without "?" and prints with it.
using System;
using System.Linq;

namespace Microsoft.Owin
{
    public struct PathString : IEquatable<PathString>
    {
        public static readonly PathString Empty = new PathString(string.Empty);

        public PathString(string value)
        {
            if (!string.IsNullOrEmpty(value) && value[0] != '/')
            {
                throw new ArgumentException("The path must start with '/': " + value, nameof(value));
            }

            Value = value;
        }

        public string Value { get; }

        public bool HasValue => !string.IsNullOrEmpty(Value);

        public bool StartsWithSegments(PathString other) => StartsWithSegments(other, out _);

        /// <summary>True when other is this path or a whole-segment prefix of it; remaining is the
        /// rest, starting with "/" (or empty). "/api" matches "/api" and "/api/x", not "/apix".</summary>
        public bool StartsWithSegments(PathString other, out PathString remaining)
        {
            var value = Value ?? string.Empty;
            var prefix = other.Value ?? string.Empty;
            if (value.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)
                && (value.Length == prefix.Length || value[prefix.Length] == '/'))
            {
                remaining = new PathString(value.Substring(prefix.Length));
                return true;
            }

            remaining = Empty;
            return false;
        }

        public PathString Add(PathString other) => new PathString((Value ?? string.Empty) + other.Value);

        public static PathString operator +(PathString first, PathString second) => first.Add(second);

        public string ToUriComponent() => string.Join("/", (Value ?? string.Empty).Split('/').Select(Uri.EscapeDataString));

        public override string ToString() => ToUriComponent();

        public bool Equals(PathString other) => string.Equals(Value ?? string.Empty, other.Value ?? string.Empty, StringComparison.OrdinalIgnoreCase);

        public override bool Equals(object obj) => obj is PathString other && Equals(other);

        public override int GetHashCode() => (Value ?? string.Empty).ToUpperInvariant().GetHashCode();
    }

    public struct QueryString
    {
        public QueryString(string value)
        {
            Value = value;
        }

        public string Value { get; }

        public bool HasValue => !string.IsNullOrEmpty(Value);

        public string ToUriComponent() => HasValue ? "?" + Value : string.Empty;

        public override string ToString() => ToUriComponent();
    }

    public struct HostString
    {
        public HostString(string value)
        {
            Value = value;
        }

        public string Value { get; }

        public string ToUriComponent() => Value ?? string.Empty;

        public override string ToString() => ToUriComponent();
    }
}
