/*
 * Removes a free work days entry by its Guid key.
 */
using System;

namespace Tallarel.Helpdesk.Application.ServiceLevelAgreements
{
    public interface IFreeWorkDaysRemovingService
    {
        void Remove(Guid pkey);
    }
}
