/*
 * Query carrying an int id whose result is the UserPermissionsDto tree of per-module permissions.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Models;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Queries;

public record GetUserPermissionsByIdQuery(int Id) : IQuery<UserPermissionsDto>;
