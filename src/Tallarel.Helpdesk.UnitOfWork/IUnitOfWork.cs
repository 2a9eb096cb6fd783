namespace Tallarel.Helpdesk.UnitOfWork
{
    /// <summary>
    /// The helpdesk's unit of work under the name its older handlers and repositories import; it
    /// is the core unit of work (commands, queries, event bus, SaveChanges).
    /// </summary>
    public interface IUnitOfWork : Tallarel.Core.Domain.IUnitOfWork
    {
    }
}
