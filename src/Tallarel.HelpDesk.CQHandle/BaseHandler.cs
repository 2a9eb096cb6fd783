/*
 * Runs each command in two steps, validation and then execution, so a concrete handler supplies
 * only the execution and, when needed, its own checks.
 */
using Tallarel.Core.App;
using Tallarel.Core.Domain;
using System;
using System.Threading.Tasks;

namespace Tallarel.HelpDesk.CQHandle
{
    public abstract class BaseHandler
    {
        protected BaseHandler()
        {
        }
    }

    public abstract class BaseHandler<TCommand> : BaseHandler, ICommandHandler<TCommand> where TCommand : ICommand
    {
        public async Task<bool> HandleCommand(TCommand cmd)
        {
            // Validate is awaited first, so a check that throws stops RunCommand from ever
            // running.
            await Validate(cmd);
            return await RunCommand(cmd);
        }

        protected abstract Task<bool> RunCommand(TCommand cmd);

        protected virtual Task Validate(TCommand cmd) => Task.CompletedTask;
    }
}
