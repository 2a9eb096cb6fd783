/*
 * The contract for asynchronous command handlers, which HandlerContainer finds and registers per
 * command type.
 */
using Tallarel.Core.Domain;
using System.Threading.Tasks;


namespace Tallarel.Core.App
{
    public interface ICommandHandler<in TCommand> 
        where TCommand : ICommand
    {
        Task<bool> HandleCommand(TCommand cmd);
    }
}
