using Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.SavedValues;

namespace Tallarel.nVisionDotNet.Reporting.App.Services
{
    /// <summary>
    /// Represents the visitor for Display values.
    /// </summary>
    public interface IDisplayValueParameterVisitor : IParameterVisitor, IDisposable
    {
        /// <summary>
        /// The display values. Key is parameter name, value is display value.
        /// </summary>
        IReadOnlyDictionary<string, (string Key, string Value)> Values { get; }
    }
}
