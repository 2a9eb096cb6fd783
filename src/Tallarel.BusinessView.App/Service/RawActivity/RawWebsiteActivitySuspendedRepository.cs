/*
 * Stores website activity rows set aside under a linked application activity Guid. AddRange parks
 * rows, and TakeByAppId returns every row for one Guid while removing them from the context, so
 * each row is handed out once per save.
 */
using Tallarel.BusinessView.Domain.Interface.RawActivity;
using Tallarel.BusinessView.DomainModel.Websites;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.BusinessView.App.Service.RawActivity
{
    internal class RawWebsiteActivitySuspendedRepository : IRawWebsiteActivitySuspendedRepository
    {
        private readonly IRawActivityContext _rawApplicationActivityContext;
        public RawWebsiteActivitySuspendedRepository(IRawActivityContext rawApplicationActivityContext)
        {
            _rawApplicationActivityContext = rawApplicationActivityContext;
        }
        public void AddRange(IList<RawWebsiteActivitySuspended> suspended)
        {
            _rawApplicationActivityContext.RawWebsiteActivitySuspended.AddRange(suspended);
        }

        public IList<RawWebsiteActivitySuspended> TakeByAppId(Guid rawApplicationActivityIdGuid)
        {
            // ToList runs the query now, so the returned list is fixed before the rows are marked
            // for removal.
            var list = _rawApplicationActivityContext.RawWebsiteActivitySuspended
                .Where(e => e.LinkedApplicationActivityId == rawApplicationActivityIdGuid)
                .ToList();
            // The Any check skips RemoveRange when nothing matched, and the empty list is still
            // returned.
            if (list.Any()) _rawApplicationActivityContext.RawWebsiteActivitySuspended.RemoveRange(list);
            return list;
        }
    }
}
