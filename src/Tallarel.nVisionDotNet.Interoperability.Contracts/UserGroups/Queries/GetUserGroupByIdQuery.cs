/*
 * Requests one user group by its integer id and returns a UserGroupDto.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Interoperability.Contracts.UserGroups.Models;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.UserGroups.Queries;

public record GetUserGroupByIdQuery(int Id) : IQuery<UserGroupDto>;
