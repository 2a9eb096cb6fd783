/*
 * Contract for obtaining a MediatorScope; AddReporting registers it as a singleton.
 */
namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Services.ObjectDataSources.Services;

internal interface IScopedMediatorProvider
{
    MediatorScope GetMediatorScope();
}
