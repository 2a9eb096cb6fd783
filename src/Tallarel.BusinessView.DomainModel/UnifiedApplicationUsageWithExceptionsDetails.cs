/*
 * Extends an application usage with a sequence of related activity exceptions.
 */
namespace Tallarel.BusinessView.DomainModel
{
    using System.Collections.Generic;
    using Tallarel.BusinessView.DomainModel.ActivityExceptions;

    public class UnifiedApplicationUsageWithExceptionsDetails : UnifiedApplicationUsage
    {
        public IEnumerable<ActivityException>  ActivityExceptions { get; set; }
    }
}
