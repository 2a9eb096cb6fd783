/*
 * Deletes a free work day by key, but only when both its start and end dates lie in the future.
 */
using Tallarel.Core.App.Helper.Utils;
using Require = Tallarel.Core.Domain.Require;
using Tallarel.Helpdesk.ServiceLevelAgreements.FreeWorkDays;
using Tallarel.nVision.Web.Exceptions;
using System;

namespace Tallarel.Helpdesk.Application.ServiceLevelAgreements
{
    public class FreeWorkDaysRemovingService : IFreeWorkDaysRemovingService
    {
        private readonly IFreeWorkDaysRepository _freeWorkDaysRepository;

        public FreeWorkDaysRemovingService(IFreeWorkDaysRepository freeWorkDaysRepository)
        {
            _freeWorkDaysRepository = freeWorkDaysRepository;
        }

        public void Remove(Guid pkey)
        {
            var freeWorkDay = _freeWorkDaysRepository.Get(pkey);
            var startDateIsPastOrPresent = freeWorkDay.StartDate.IsPastOrPresentDate();
            var endDateIsPastOrPresent = freeWorkDay.EndDate.IsPastOrPresentDate();

            // The check runs before Delete, so a day that has already started or ended stays in
            // the repository and the caller gets an ArgumentException<DateTime>; one
            // past-or-present date on either end is enough to refuse.
            Require.IsFalse<ArgumentException<DateTime>>(startDateIsPastOrPresent || endDateIsPastOrPresent,
                () => new ArgumentException<DateTime>("Free work day can not be removed if its date is in past or present"));

            _freeWorkDaysRepository.Delete(pkey);
        }
    }
}
