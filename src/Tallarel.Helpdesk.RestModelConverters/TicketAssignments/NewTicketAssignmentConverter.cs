/*
 * Turns a REST request for a new ticket assignment into a domain TicketAssignment for a user
 * loaded through the user service. The request's quantifier picks the path. All builds an
 * assignment with no conditions and rejects category, department and requester-user-group
 * conditions. Any other quantifier turns each sent condition into a domain condition through the
 * condition provider. A user id that cannot be found is reported as an argument error on the
 * assignment, not as a missing entity.
 */
using System;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.RestModels.New.TicketAssignment;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.RestModelConverters.TicketAssignments
{
    internal class NewTicketAssignmentConverter : IRestModelConverter<NewTicketAssignment, TicketAssignment>
    {
        /// <summary>
        /// Builds the domain condition for each request condition, and is used only on the Selected
        /// path.
        /// </summary>
        private readonly TicketAssignmentConditionProvider _ticketAssignmentCondition;
        private readonly IUserService _userService;

        public NewTicketAssignmentConverter(TicketAssignmentConditionProvider ticketAssignmentCondition,
            IUserService userService)
        {
            _userService = userService;
            _ticketAssignmentCondition = ticketAssignmentCondition;
        }

        public TicketAssignment Convert(NewTicketAssignment newTicketAssignment)
        {
            try
            {
                // The user is loaded before the quantifier is looked at, so an unknown user fails
                // both paths the same way.
                User user = _userService.Get(newTicketAssignment.UserId);
                // Every quantifier other than All, not only Selected, goes to the
                // condition-building path.
                return newTicketAssignment.Quantifier == QuantifierTicketAssignment.All
                    ? GetTicketAssignmentAll(newTicketAssignment, user)
                    : GetTicketAssignmentSelected(newTicketAssignment, user);
            }
            catch (NotFoundException<User> ex)
            {
                // Any NotFoundException<User> thrown inside the try block lands here, and its
                // entity id is carried into the message.
                throw new ArgumentException<TicketAssignment>($"User {ex.EntityId} does not exist.");
            }
        }

        private TicketAssignment GetTicketAssignmentAll(NewTicketAssignment newTicketAssignment, User user)
        {
            // A null or empty condition list skips validation entirely and goes straight to
            // building the assignment.
            if (newTicketAssignment.Conditions != null && newTicketAssignment.Conditions.Count > 0)
            {
                // Grouping by type and keeping counts means only key presence matters below. For
                // example, [Category, Category, Department] gives {Category: 2, Department: 1}.
                var conditionsCount = newTicketAssignment.Conditions.GroupBy(x => x.Type).ToDictionary(x => x.Key, x => x.Count());
                // The three types are checked in order, so a request carrying both categories and
                // departments is rejected with the categories message.
                Require.IsTrue<ArgumentException<TicketAssignment>>(!conditionsCount.ContainsKey(TicketAssignmentConditionType.Category),
                    () => new ArgumentException<TicketAssignment>("Ticket assignment conditions sets to all, cannot send categories"));
                Require.IsTrue<ArgumentException<TicketAssignment>>(!conditionsCount.ContainsKey(TicketAssignmentConditionType.Department),
                    () => new ArgumentException<TicketAssignment>($"Ticket assignment conditions sets to all, cannot send departments"));
                Require.IsTrue<ArgumentException<TicketAssignment>>(!conditionsCount.ContainsKey(TicketAssignmentConditionType.RequesterUserGroup),
                    () => new ArgumentException<TicketAssignment>("Ticket assignment conditions sets to all, cannot send user groups"));
            }
            // Conditions of types not checked above pass validation but are not kept, since the
            // All assignment always gets null conditions.
            return new TicketAssignment(user, newTicketAssignment.IsActive,
                QuantifierTicketAssignment.All, null);
        }

        private TicketAssignment GetTicketAssignmentSelected(NewTicketAssignment newTicketAssignment, User user)
        {
            // Each request condition becomes one domain condition, in request order.
            var conditions = newTicketAssignment.Conditions
                .Select(x => _ticketAssignmentCondition.CreateCondition(x))
                .ToList();
            return new TicketAssignment(user, newTicketAssignment.IsActive,
                QuantifierTicketAssignment.Selected, conditions);
        }
    }
}
