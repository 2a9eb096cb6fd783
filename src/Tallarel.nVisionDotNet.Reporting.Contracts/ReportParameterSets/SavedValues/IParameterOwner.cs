/*
 * Visitor entry point: an owner passes its saved parameter values to the visitor it is given.
 */
namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.SavedValues;

public interface IParameterOwner
{
    void Visit(IParameterVisitor visitor);
}
