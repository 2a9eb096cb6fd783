/*
 * Pairs one WorkTimeRange with an int activity value for each application or website, keyed by
 * ApplicationDictionaryKey.
 */
using Tallarel.BusinessView.DomainModel.Applications;
using System.Collections.Generic;

namespace Tallarel.BusinessView.DomainModel.Activity
{
    public class UnitOfTimeApplicationActivityContainer
    {
        public WorkTimeRange WorkTimeRange { get; set; }
        public Dictionary<ApplicationDictionaryKey, int> ApplicationsActivity { get; set; }
    }
}
