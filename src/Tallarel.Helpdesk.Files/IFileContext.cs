/*
 * Gives the repository the Entity Framework set of file entities that it queries, adds to and
 * removes from.
 */
using System.Data.Entity;
using Tallarel.Helpdesk.DomainModel.Files;


namespace Tallarel.Helpdesk.Files
{
    public interface IFileContext
    {
        IDbSet<File> Files { get; }
    }
}
