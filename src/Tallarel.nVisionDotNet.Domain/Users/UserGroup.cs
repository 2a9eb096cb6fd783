/*
 * User group entity with an int key and a name.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;

namespace Tallarel.nVisionDotNet.Domain.Users;

public class UserGroup : Entity<int>
{
    public string Name { get; set; }
}
