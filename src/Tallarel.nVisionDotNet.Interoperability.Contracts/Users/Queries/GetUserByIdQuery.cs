/*
 * Query carrying an int id and returning a single UserDto.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Models;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Queries;

public record GetUserByIdQuery(int Id) : IQuery<UserDto>;
