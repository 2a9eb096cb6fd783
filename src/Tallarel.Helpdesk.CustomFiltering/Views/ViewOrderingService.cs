/*
 * Moves one of a user's views to the front or directly after another view. It then renumbers the
 * user's views so their Order runs 0, 1, 2 and so on by list position, and saves through the unit
 * of work. Both moves run under one static lock, so they are serialized across all instances and
 * users within the process.
 */
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.nVision.Web.Exceptions;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.Helpdesk.CustomFiltering.Views
{
    internal class ViewOrderingService : IViewOrderingService
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IViewRepository _viewRepository;
        private const int FirstOrder = 0;
        private static readonly object LockObject = new object();

        public ViewOrderingService(IViewRepository viewRepository, IUnitOfWork unitOfWork)
        {
            _viewRepository = viewRepository;
            _unitOfWork = unitOfWork;
        }

        public void PutAfter(int userId, Guid putThis, Guid afterThat)
        {
            // Moving a view after itself is refused with an ArgumentException.
            Require.IsTrue<ArgumentException>(putThis != afterThat, () => new ArgumentException($"'{nameof(PutAfter)}' should be called on two different views"));

            lock (LockObject)
            {
                var allUserViews = _viewRepository.GetAllUserViews(userId).ToList();

                var viewToPut = allUserViews.Single(v => v.Id == putThis) ?? throw new NotFoundException<View>();
                var viewToPutAfter = allUserViews.SingleOrDefault(v => v.Id == afterThat) ?? throw new NotFoundException<View>();


                allUserViews.Remove(viewToPut);
                var indexOfViewToPutAfter = allUserViews.IndexOf(viewToPutAfter);
                // Because the view is removed first, the index comes from the shortened list. For
                // example, with A0 B1 C2 D3 and PutAfter(A, C): removing A leaves B C D, C sits at
                // index 1, A is inserted at 2, and the loop then gives B0 C1 A2 D3.
                allUserViews.Insert(indexOfViewToPutAfter + 1, viewToPut);
                viewToPut.Order = viewToPutAfter.Order + 1;

                for (int index = 0; index < allUserViews.Count; index++)
                {
                    // Only values that differ are assigned, so views already in place are not
                    // modified.
                    if (allUserViews[index].Order != index)
                    {
                        allUserViews[index].Order = index;
                    }
                }

                _unitOfWork.SaveChanges();
            }
        }

        public void PutFirst(int userId, Guid viewId)
        {
            lock (LockObject)
            {
                var allUserViews = _viewRepository.GetAllUserViews(userId);
                var viewToSetFirst = allUserViews.SingleOrDefault(v => v.Id == viewId) ?? throw new NotFoundException<View>();

                // The other views keep the repository's sequence and take Order 1 to n-1. For
                // example, A0 B1 C2 with C put first gives C0 A1 B2.
                var otherViewsArray = allUserViews.Where(v => v.Id != viewId).ToArray();

                viewToSetFirst.Order = FirstOrder;
                for (int index = 0; index < otherViewsArray.Length; index++)
                {
                    var desired = index + 1;
                    if (otherViewsArray[index].Order != desired)
                    {
                        otherViewsArray[index].Order = desired;
                    }
                }

                _unitOfWork.SaveChanges();
            }
        }
    }
}
