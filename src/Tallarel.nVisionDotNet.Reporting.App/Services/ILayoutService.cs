using Tallarel.nVisionDotNet.Domain.Reports;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.SavedValues;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates;

namespace Tallarel.nVisionDotNet.Reporting.App.Services
{
    /// <summary>
    /// Represents the service for handling layout operations.
    /// </summary>
    public interface ILayoutService
    {
        /// <summary>
        /// Gets the report parameters from the layout.
        /// </summary>
        /// <param name="layoutName"></param>
        /// <returns></returns>
        IEnumerable<ReportParameterDefinition> GetLayoutParameters(byte[] layoutName);

        /// <summary>
        /// Generates a report based on the parameters.
        /// </summary>
        /// <param name="layoutData"></param>
        /// <param name="format"></param>
        /// <param name="reportParams"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<byte[]> GenerateReportAsync(byte[] layoutData, ReportFileFormat format, IEnumerable<IParameterOwner> reportParams, CancellationToken cancellationToken);

        /// <summary>
        /// Gets the value descriptions for multi-value parameters (e.g. from Id, Name pairs shows just Name).
        /// </summary>
        /// <param name="layoutData"></param>
        /// <param name="reportParams"></param>
        /// <returns></returns>
        IReadOnlyDictionary<string, (string Key, string Value)> GetParameterDescriptions(byte[] layoutData, IEnumerable<IParameterOwner> reportParams);
    }
}
