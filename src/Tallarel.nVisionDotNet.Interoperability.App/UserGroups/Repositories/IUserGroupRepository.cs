using Tallarel.nVisionDotNet.Common.App.Repositories;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;

namespace Tallarel.nVisionDotNet.Interoperability.App.UserGroups.Repositories;

/// <summary>
/// Repository for the local copy of the nVision user groups.
/// </summary>
public interface IUserGroupRepository : IGenericRepository<UserGroup, int>;
