namespace Tallarel.Core.Domain
{
    /// <summary>
    /// A request to change state, run by its ICommandHandler through IUnitOfWork.ExecuteCommand.
    /// </summary>
    public interface ICommand
    {
    }
}
