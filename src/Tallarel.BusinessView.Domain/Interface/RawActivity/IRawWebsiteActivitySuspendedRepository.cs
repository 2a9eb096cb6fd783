using Tallarel.BusinessView.DomainModel.Websites;

using System;
using System.Collections.Generic;



namespace Tallarel.BusinessView.Domain.Interface.RawActivity
{
    /// <summary>
    /// Repository for suspended raw website activity entries
    /// </summary>
    public interface IRawWebsiteActivitySuspendedRepository
    {
        /// <summary>
        /// Import suspended entries
        /// </summary>
        void AddRange(IList<RawWebsiteActivitySuspended> suspended);

        /// <summary>
        /// Takes raw activity by its parent application activity
        /// </summary>
        IList<RawWebsiteActivitySuspended> TakeByAppId(Guid rawApplicationActivityIdGuid);
    }
}
