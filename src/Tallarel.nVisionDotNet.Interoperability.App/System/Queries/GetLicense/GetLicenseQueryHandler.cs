/*
 * Returns the license state reported by the configuration proxy as a LicenseDto. When the
 * connector returns null, it builds a default DTO with no mapping. Otherwise,
 * SystemMappingConfig's LicenseResponse mapping does the conversion.
 */
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Interoperability.Contracts.System.Models;
using Tallarel.nVisionDotNet.Interoperability.Contracts.System.Queries;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Configuration;
using MapsterMapper;

namespace Tallarel.nVisionDotNet.Interoperability.App.System.Queries.GetLicense;

internal sealed class GetLicenseQueryHandler : IQueryHandler<GetLicenseQuery, LicenseDto>
{
    private readonly IConfigurationConnector configurationConnector;
    private readonly IMapper mapper;

    public GetLicenseQueryHandler(IConfigurationConnector configurationConnector, IMapper mapper)
    {
        this.configurationConnector = configurationConnector;
        this.mapper = mapper;
    }

    public async Task<LicenseDto> Handle(GetLicenseQuery request, CancellationToken cancellationToken)
    {
        var licenseResponse = await configurationConnector.GetLicenseInfoAsync(cancellationToken);

        // With no license data, every flag is false, the module list is empty and Expires is null.
        // Callers therefore still get a DTO rather than null.
        if (licenseResponse == null)
        {
            return new LicenseDto
            {
                FreemiumVersion = false,
                TrialVersion = false,
                ActiveSA = false,
                Modules = [],
                Expires = null,
                Offline = false,
                CloudConnect = false
            };
        }

        return mapper.Map<LicenseDto>(licenseResponse);
    }
}
