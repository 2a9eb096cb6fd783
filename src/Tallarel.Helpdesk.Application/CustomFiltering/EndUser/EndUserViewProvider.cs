/*
 * Builds the fixed ticket views an end user sees, each a View holding exactly one condition. Two
 * of the three views bind their condition to the user read from the origin context at the moment
 * the view is built, so the same view type yields different conditions for different users. The
 * watched view's condition carries no operator or argument and never reads the origin context.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.Exceptions;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.Helpdesk.Application.CustomFiltering.EndUser
{
   public class EndUserViewProvider : IEndUserViewProvider
   {
      private readonly IOriginContext _originContext;

      public EndUserViewProvider(IOriginContext originContext)
      {
         _originContext = originContext;
      }

      /// <summary>
      /// Every view an end user has, one of each type.
      /// </summary>
      public IEnumerable<View> GetViews()
      {
         // Select is deferred, so each enumeration of the result builds new View objects and reads
         // the current user again.
         return new[]
         {
            ViewType.MyTickets,
            ViewType.WatchedTickets,
            ViewType.NeedsMyApproval
         }.Select(GetViewOfType);
      }

      public View GetViewOfType(ViewType viewType)
      {
         switch (viewType)
         {
            case ViewType.MyTickets:
               return new View(ViewType.MyTickets)
               {
                  Conditions = new List<ViewCondition>
                  {
                     new TicketRequesterViewCondition()
                     {
                        // Matches tickets whose requester is the current user, given as a
                        // one-element list.
                        Operator = RequesterOperator.Is,
                        Argument = new List<DomainModel.Users.User>
                        {
                           _originContext.CurrentUser()
                        }
                     }
                  }
               };

            // Unlike the other two views, this one does not depend on the origin context at build
            // time.
            case ViewType.WatchedTickets:
               return new View(ViewType.WatchedTickets)
               {
                  Conditions = new List<ViewCondition>
                  {
                     new TicketWatchedViewCondition()
                  }
               };

            case ViewType.NeedsMyApproval:
               return new View(ViewType.NeedsMyApproval)
               {
                  Conditions = new List<ViewCondition>
                  {
                     new ApprovalPathViewCondition()
                     {
                        // Matches tickets whose approval path is waiting for a decision from the
                        // current user.
                        Operator = ApprovalPathOperator.NeedsApproverDecisionFrom,
                        Argument = new List<DomainModel.Users.User>
                        {
                           _originContext.CurrentUser()
                        }
                     }
                  }
               };

            // Only the three view types above are valid for end users, and any other ViewType
            // value is rejected here.
            default:
               throw new ArgumentException<ViewType>($"ViewType '{viewType}' not valid for EndUser",
                  ExceptionType.Undefined);
         }
      }
   }
}
