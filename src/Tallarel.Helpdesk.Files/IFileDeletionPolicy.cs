/*
 * Contract for listing the ids of files that other data still uses and for deciding whether an end
 * user may delete a given file.
 */
using System;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Files;

namespace Tallarel.Helpdesk.Files
{
    public interface IFileDeletionPolicy
    {
        IQueryable<Guid> GetProtectedFileIds();
        bool CanBeDeletedByEndUser(File file);
    }
}
