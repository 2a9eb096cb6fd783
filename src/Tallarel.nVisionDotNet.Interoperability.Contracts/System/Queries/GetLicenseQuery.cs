/*
 * Parameterless request for license state; its query interface fixes the result type to
 * LicenseDto.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Interoperability.Contracts.System.Models;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.System.Queries;

public record GetLicenseQuery : IQuery<LicenseDto>;
