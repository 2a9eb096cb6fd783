/*
 * Keeps attachments whose content length stays within an upper bound.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Search.Filters.Attachments
{
    /// <summary>
    /// Filter attachments by size «to».
    /// </summary>
    public class SizeToFilter : IFilter<File>
    {
        private readonly long _sizeTo;

        public SizeToFilter(long sizeTo)
        {
            _sizeTo = sizeTo;
        }

        public Expression<Func<File, bool>> Filter
        {
            // The bound is inclusive: with 2048, a file of exactly 2048 passes and one of 2049
            // does not.
            get { return file => file.ContentLength <= _sizeTo; }
        }
    }
}
