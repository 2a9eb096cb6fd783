/*
 * Declares a contract for an action that takes no input and returns nothing.
 */
namespace Tallarel.nVision.Web.DomainCore
{
    public interface IExecutable
    {
        void Execute();
    }
}
