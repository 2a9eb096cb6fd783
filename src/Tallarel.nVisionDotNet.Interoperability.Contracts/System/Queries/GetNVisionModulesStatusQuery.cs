/*
 * Parameterless request for module status; having no members, any two instances compare equal.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Interoperability.Contracts.System.Models;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.System.Queries;

public record GetNVisionModulesStatusQuery : IQuery<NVisionModulesStatusResponse>;
