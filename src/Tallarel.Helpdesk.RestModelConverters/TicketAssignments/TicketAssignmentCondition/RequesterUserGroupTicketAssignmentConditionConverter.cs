/*
 * Builds a requester user group condition for ticket assignment from the integer group ids in the
 * request's arguments.
 */
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Users.Groups;
using Tallarel.Helpdesk.RestModels.New.TicketAssignment;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.Helpdesk.RestModelConverters.TicketAssignments.TicketAssignmentCondition
{
    public class RequesterUserGroupTicketAssignmentConditionConverter : ISingleTicketAssignmentConditionFactory
    {
        private readonly ILocalUserGroupRepository _localUserGroupRepository;

        public RequesterUserGroupTicketAssignmentConditionConverter(ILocalUserGroupRepository localUserGroupRepository)
        {
            _localUserGroupRepository = localUserGroupRepository;
        }

        public DomainModel.TicketAssignmentCondition.TicketAssignmentCondition Create(BaseTicketAssignmentCondition baseModel)
        {
            var ticketAssignmentModel = (RequesterUserGroupTicketAssignmentConditionModel)baseModel;

            // Null Arguments give an empty id list; ["5", "12"] gives [5, 12], and a non-numeric
            // entry makes int.Parse throw.
            var ids = ticketAssignmentModel.Arguments?.Select(int.Parse).ToList() ?? new List<int>();

            // Unlike the department condition, no ids yields an empty list rather than null, and
            // ids without a matching group are dropped.
            var requesterUserGroups = _localUserGroupRepository.GetAll().Where(x => ids.Contains(x.Id)).ToList();

            var condition = new RequesterUserGroupsTicketAssignmentCondition
            {
                Id = Guid.NewGuid(),
                RequesterUserGroups = requesterUserGroups
            };

            return condition;
        }
    }
}
