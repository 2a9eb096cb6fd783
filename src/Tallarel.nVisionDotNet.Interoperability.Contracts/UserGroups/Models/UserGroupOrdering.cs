/*
 * Per-column sort direction for Id and Name; either one may be null.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.UserGroups.Models;

public class UserGroupOrdering
{
    public OrderDirection? Id { get; set; }
    public OrderDirection? Name { get; set; }
}
