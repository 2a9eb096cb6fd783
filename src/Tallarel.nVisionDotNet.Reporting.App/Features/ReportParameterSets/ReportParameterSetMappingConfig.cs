/*
 * Implements Mapster's IRegister so that mapping rules for report parameter sets can be added to
 * the shared TypeAdapterConfig in Register.
 */
using System.Collections.Immutable;
using Tallarel.nVisionDotNet.Domain.ReportParameterSets;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets;
using Mapster;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportParameterSets;

public class ReportParameterSetMappingConfig : IRegister
{
    public void Register(TypeAdapterConfig config)
    {
    }
}
