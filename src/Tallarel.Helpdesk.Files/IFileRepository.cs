/*
 * Combines the generic reading, filtering and removing repository contracts for files with adding
 * uploads and purging by id.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.Files
{
    public interface IFileRepository : 
        IReadingRepository<Guid, File>,
        IReadingAllRepository<Guid, File>,
        IReadingWithFiltersRepository<File>,
        IRemovingRepository<Guid>,
        IFilteringRepository<File>,
        ILimitlessFileRepository
    {
        File Add(string name, byte[] content);
        void Purge(Guid guid);
    }

    public interface ILimitlessFileRepository
    {
        /// <summary>
        /// Callers pass true to skip the configured size limit; the default keeps the limit in
        /// force.
        /// </summary>
        File Add(string name, byte[] content, bool bypassSizeLimit = false);
    }
}
