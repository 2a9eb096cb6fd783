/*
 * Exposes a read-only Type value of the generic type T.
 */
namespace Tallarel.Helpdesk.DomainModel.Automations
{
    public interface IActionType<T>
    {
        T Type { get; }
    }
}
