/*
 * Keeps one custom filtering record per user in the filtering context. Adding looks the user up
 * and accepts only agents and admins. If that user has no record yet, it adds one with four
 * default views. Removing deletes the user's record if there is one. Neither method saves, so the
 * changes take effect only when the context's owner commits them.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Users;
using Tallarel.Core.Domain.Model.Users.Helpdesk;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.Helpdesk.CustomFiltering
{
    public class UserCustomFilteringService : IUserCustomFilteringService
    {
        private readonly ICustomFilteringContext _context;
        private readonly IUserService _userService;

        public UserCustomFilteringService(
            IUserService userService,
            ICustomFilteringContext context)
        {
            _userService = userService;
            _context = context;
        }

        public void AddUserCustomFiltering(int userId)
        {
            // Unknown user ids are ignored without error.
            if (!_userService.TryGetUser(userId, out var user))
            {
                return;
            }
            
            // Any role other than agent or admin gets no record.
            if (user.UserRoleHd != UserRoleHd.Agent && user.UserRoleHd != UserRoleHd.Admin)
            {
                return;
            }

            CreateCustomFilteringForUser(user);
        }

        public void RemoveUserCustomFiltering(int userId)
        {
            // SingleOrDefault throws if the user has more than one record; if there is none,
            // removal does nothing.
            var userCustomFiltering = _context.UserCustomFilterings.SingleOrDefault(uvf => uvf.User.Id == userId);
            if (userCustomFiltering != null)
            {
                _context.UserCustomFilterings.Remove(userCustomFiltering);
            }
        }

        private void CreateCustomFilteringForUser(User user)
        {
            // An existing record is left as it is, so calling add twice creates nothing new and
            // never replaces the views of a record that already exists.
            var userCustomFiltering = _context.UserCustomFilterings.SingleOrDefault(ucf => ucf.User.Id == user.Id);

            if (userCustomFiltering == null)
            {
                _context.UserCustomFilterings.Add(CreateUserCustomFiltering(user));
            }
        }

        /// <summary>
        /// The default views carry Order 0 to 3 without gaps, the same 0-based, contiguous
        /// numbering that ViewOrderingService restores after a move. AllTickets gets no conditions.
        /// </summary>
        private UserCustomFiltering CreateUserCustomFiltering(User user) =>
            new UserCustomFiltering(user)
            {
                Views = new List<View>
                {
                    new View(ViewType.AllTickets)
                    {
                        Order = 0
                    },
                    new View(ViewType.AssignedToMe)
                    {
                        Order = 1,
                        Conditions = new List<ViewCondition>
                        {
                            new TicketAssigneeViewCondition
                            {
                                // The argument list holds only this user, so the condition is tied
                                // to the user who owns the record.
                                Operator = AssigneeOperator.Is,
                                Argument = new List<User>
                                {
                                    user
                                }
                            }
                        }
                    },
                    new View(ViewType.WatchedTickets)
                    {
                        Order = 2,
                        Conditions = new List<ViewCondition>
                        {
                            new TicketWatchedViewCondition()
                        }
                    },
                    new View(ViewType.NeedsMyApproval)
                    {
                        Order = 3,
                        Conditions = new List<ViewCondition>
                        {
                            new ApprovalPathViewCondition
                            {
                                // Likewise, the approval condition names the owning user as the
                                // approver whose decision is needed.
                                Operator = ApprovalPathOperator.NeedsApproverDecisionFrom,
                                Argument = new List<User>
                                {
                                    user
                                }
                            }
                        }
                    }
                }
            };
    }
}
