/*
 * An ArgumentException subtype with no members, told apart only by its type.
 */
using System;

namespace Tallarel.Courier.Internals.Exceptions
{
    class InvalidArgumentLength : ArgumentException { }
}
