/*
 * Sort options for user lists; only full name can be ordered, and it starts as null.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Models;

public class UserOrdering
{
    public OrderDirection? FullName { get; set; } = null;
}
