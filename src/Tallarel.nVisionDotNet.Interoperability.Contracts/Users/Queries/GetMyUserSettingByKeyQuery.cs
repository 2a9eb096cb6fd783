/*
 * Query for one setting, selected by key, that returns a UserSettingDto and carries no user id.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Models;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Queries;

public record GetMyUserSettingByKeyQuery(string Key) : IQuery<UserSettingDto>;
