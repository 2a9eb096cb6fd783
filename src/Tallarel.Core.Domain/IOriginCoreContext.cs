/*
 * Contract with two parameterless calls, SetJob and SetNVision, neither of which returns a value.
 */
namespace Tallarel.Core.Domain;

public interface IOriginCoreContext
{
    void SetJob();

    void SetNVision();
}
