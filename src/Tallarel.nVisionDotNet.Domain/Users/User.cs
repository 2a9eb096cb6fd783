/*
 * User entity with an int key, referenced as creator and updater by report templates and spaces.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;

namespace Tallarel.nVisionDotNet.Domain.Users;

public class User : Entity<int>
{
    public string UserName { get; set; }
    public string Email { get; set; }
    public string FullName { get; set; }
    public bool Deleted { get; set; }
}
