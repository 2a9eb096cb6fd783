/*
 * Receives parameter values by key, as null, a single value, a list of values, one from-to range,
 * or a list of ranges, each generic over the value type.
 */
namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.SavedValues;

public interface IParameterVisitor
{
    void SetNullValue(string key);
    void SetValue<T>(string key, T value);
    void SetValue<T>(string key, IEnumerable<T> values);

    void SetRange<T>(string key, T from, T to);
    void SetRange<T>(string key, IEnumerable<(T from, T to)> ranges);
}
