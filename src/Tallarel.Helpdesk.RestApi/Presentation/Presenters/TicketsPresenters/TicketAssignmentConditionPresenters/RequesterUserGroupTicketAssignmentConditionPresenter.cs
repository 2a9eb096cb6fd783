/*
 * Presents a requester-user-group assignment condition as its REST get model, mapping each
 * requester user group through an injected user group presenter. Other condition subtypes are
 * rejected with an exception.
 */
using Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition;
using Tallarel.Helpdesk.RestModels.New.TicketAssignment;
using System;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketsPresenters.TicketAssignmentConditionPresenters
{
    public class RequesterUserGroupTicketAssignmentConditionPresenter : IPresenter<TicketAssignmentCondition, BaseTicketAssignmentConditionGetModel>
    {
        private readonly IPresenter<UserGroup, RestModels.Resources.Users.UserGroup> _userGroupPresenter;

        public RequesterUserGroupTicketAssignmentConditionPresenter(
            IPresenter<UserGroup, RestModels.Resources.Users.UserGroup> userGroupPresenter)
        {
            _userGroupPresenter = userGroupPresenter;
        }

        public BaseTicketAssignmentConditionGetModel Present(TicketAssignmentCondition presentable)
        {
            // Only the requester user groups subtype passes this cast, and a null input also gives
            // null here and ends at the throw.
            var requesterUserGroupCondition = presentable as RequesterUserGroupsTicketAssignmentCondition;
            if (requesterUserGroupCondition != null)
            {
                // No groups yields an empty Arguments list rather than null, so callers see the
                // same shape whether or not groups are set.
                return new RequesterUserGroupTicketAssignmentConditionGetModel()
                {
                    Arguments = requesterUserGroupCondition.RequesterUserGroups.ToList().Select(x => _userGroupPresenter.Present(x)).ToList()
                };
            }

            throw new Exception("Incorrect argument type during service point condition present");
        }
    }
}
