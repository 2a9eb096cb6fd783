/*
 * Paged user list query built on PageQueryV2 of UserDto, adding a filter and an ordering, both
 * marked Required.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Models;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Queries;

public record GetUsersQuery([Required] UserFiltering Filter, [Required] UserOrdering Order) : PageQueryV2<UserDto>;
