/*
 * License summary: several yes-or-no flags that default to false, a modules value, and an optional
 * expiry date that stays null when none is given.
 */
using Tallarel.nVisionDotNet.Common.Domain.License;

namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Configuration.Models.Responses;

public class LicenseResponse
{
    public bool IsFreemium { get; set; }
    public bool IsTrial { get; set; }
    public bool IsServiceAgreement { get; set; }
    public NVisionModules Modules { get; set; }
    public DateTime? Expires { get; set; }
    public bool IsOffline { get; set; }
    public bool IsCloudConnect { get; set; }
}
