/*
 * Parameterless query whose result is a read-only list of UserSettingDto; it carries no user id.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Models;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Queries;

public record GetMyUserSettingsQuery : IQuery<IReadOnlyList<UserSettingDto>>;
