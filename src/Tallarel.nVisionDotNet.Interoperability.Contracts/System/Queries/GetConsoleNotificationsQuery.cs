/*
 * Parameterless request for all console notifications; as a memberless record, any two instances
 * compare equal.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Interoperability.Contracts.System.Models;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.System.Queries;

public record GetConsoleNotificationsQuery : IQuery<ConsoleNotificationsDto>;
