/*
 * Keeps attachments whose content length reaches a lower bound.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Search.Filters.Attachments
{
    /// <summary>
    /// Filter attachments by size «from».
    /// </summary>
    public class SizeFromFilter : IFilter<File>
    {
        private readonly long _sizeFrom;

        public SizeFromFilter(long sizeFrom)
        {
            _sizeFrom = sizeFrom;
        }

        public Expression<Func<File, bool>> Filter
        {
            // The bound is inclusive: with 1024, a file of exactly 1024 passes; paired with
            // SizeToFilter this gives a closed range.
            get { return file => file.ContentLength >= _sizeFrom; }
        }
    }
}
