/*
 * Turns a file specification into query filters. When Id is set it yields one IdFilter, whose
 * expression keeps only files whose Id is in the given list. When Id is null it yields no filters,
 * so the repository returns all files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainModel.Files;

namespace Tallarel.Helpdesk.Files.Filters
{
    public class FileSpecification : ISpecification<File>
    {
        public Guid[] Id { get; set; }

        public IEnumerable<IFilter<File>> AsEnumerableFilters()
        {
            if (Id != null)
            {
                yield return new IdFilter(Id);
            }
        }
    }

    public class IdFilter : IFilter<File>
    {
        private readonly IEnumerable<Guid> _ids;

        public IdFilter(IEnumerable<Guid> ids)
        {
            _ids = ids;
        }

        public System.Linq.Expressions.Expression<Func<File, bool>> Filter
        {
            get { return ticket => _ids.Contains(ticket.Id); }
        }
    }
}
