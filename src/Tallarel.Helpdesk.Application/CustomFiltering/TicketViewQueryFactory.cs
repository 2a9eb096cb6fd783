/*
 * Turns a saved ticket view condition into an expression tree predicate over Ticket that can be
 * handed to a LINQ query. The public entry point reads the condition's Subject, casts the
 * condition to the matching class and passes it to a per-subject GetFilterFunc overload. That
 * overload switches on the condition's operator and returns one lambda. Most membership overloads
 * first copy the chosen ids into an array that the lambda captures, and use a plain equality test
 * when exactly one id was chosen. The injected origin context is the only shared state, read just
 * to find the current user, and unknown subjects or operators throw ArgumentOutOfRangeException.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.DomainCore.CoreModels;
using Tallarel.nVision.Web.Exceptions;
using Operators = Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators;

namespace Tallarel.Helpdesk.Application.CustomFiltering
{
    /// <summary>
    /// Holds nothing but the origin context, so one instance can build filters for any number of
    /// conditions, and each call returns a new expression.
    /// </summary>
    public class TicketViewQueryFactory : ITicketViewQueryFactory
    {
        /// <summary>
        /// Read only by the Watched and ApprovalPath overloads, each time one of those filters is
        /// built, to get the current user's id.
        /// </summary>
        private readonly IOriginContext _originContext;

        public TicketViewQueryFactory(IOriginContext originContext)
        {
            _originContext = originContext;
        }

        /// <summary>
        /// Dispatches on Subject rather than on the runtime class, so the cast that follows relies
        /// on Subject and the concrete condition class agreeing; if they differ, the cast throws
        /// InvalidCastException.
        /// </summary>
        public Expression<Func<Ticket, bool>> GetFilterFunc(ViewCondition condition)
        {
            switch (condition.Subject)
            {
                case Subject.DisplayId: return GetFilterFunc((TicketDisplayIdViewCondition)condition);
                case Subject.Status: return GetFilterFunc((TicketStatusViewCondition)condition);
                case Subject.Priority: return GetFilterFunc((TicketPriorityViewCondition)condition);
                case Subject.Subject: return GetFilterFunc((TicketSubjectViewCondition)condition);
                case Subject.Category: return GetFilterFunc((TicketCategoryViewCondition)condition);
                // The cast to dynamic defers overload choice to run time, so the condition's
                // actual class decides between the fixed-date overload, which compares with a
                // given date, and the within-range overload, which counts back from now. The
                // runtime binder resolves from inside this class, so private overloads are
                // reachable too.
                case Subject.CreationDate: return GetFilterFunc((dynamic)condition);
                case Subject.Requester: return GetFilterFunc((TicketRequesterViewCondition)condition);
                case Subject.Assignee: return GetFilterFunc((TicketAssigneeViewCondition)condition);
                case Subject.RelatedDevice: return GetFilterFunc((TicketRelatedDeviceViewCondition)condition);
                case Subject.RelatedDeviceDepartment: return GetFilterFunc((TicketRelatedDeviceDepartmentViewCondition)condition);
                // The same run-time choice as for creation date, here between the fixed-date
                // LastUpdate overload and the within-range one.
                case Subject.LastUpdate: return GetFilterFunc((dynamic)condition);
                case Subject.Watched: return GetFilterFunc((TicketWatchedViewCondition)condition);
                case Subject.AssigneeGroup: return GetFilterFunc((TicketAssigneeGroupViewCondition)condition);
                case Subject.RequesterGroup: return GetFilterFunc((TicketRequesterGroupViewCondition)condition);
                case Subject.ApprovalPath: return GetFilterFunc((ApprovalPathViewCondition)condition);
                default:
                    // Reached for any Subject value not listed above, so no filter is built for
                    // it.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Matches tickets last updated after a cutoff counted back from now; this overload is
        /// picked at run time by the dynamic call in the dispatcher.
        /// </summary>
        public Expression<Func<Ticket, bool>> GetFilterFunc(TicketLastUpdateWithinRangeViewCondition condition)
        {
            // The cutoff is computed once, while the expression is built, and captured as a value,
            // so an expression that is kept and run later still uses the cutoff from build time.
            var sinceDate = GetSinceDate(condition.Operator, condition.Argument);
            // The comparison is strict, so a ticket updated exactly at the cutoff does not match.
            return t => t.LastUpdateDate > sinceDate;
        }

        /// <summary>
        /// Creation-date counterpart of the overload above, with the same strict comparison against
        /// a cutoff fixed at build time.
        /// </summary>
        public Expression<Func<Ticket, bool>> GetFilterFunc(TicketCreationWithinRangeViewCondition condition)
        {
            var sinceDate = GetSinceDate(condition.Operator, condition.Argument);
            return t => t.CreationDate > sinceDate;
        }

        /// <summary>
        /// Matches when any of the requester's groups is among the chosen ones. The IsNotInGroup
        /// case is its exact negation.
        /// </summary>
        public Expression<Func<Ticket, bool>> GetFilterFunc(TicketRequesterGroupViewCondition condition)
        {
            // Left as a deferred sequence, so condition.Argument is enumerated again whenever the
            // captured sequence is read. Example: chosen groups 3 and 8 with a requester in groups
            // 8 and 12 gives IsInGroup true and IsNotInGroup false.
            var conditionRequesterGroupIds = condition.Argument.Select(u => u.Id);
            switch (condition.Operator)
            {
                case UserGroupOperator.IsInGroup:
                    // AllGroups is projected to its group ids before the membership test, so
                    // matching is by id alone.
                    return ticket => ticket.Requester.AllGroups
                        .Select(gr => gr.UserGroupId)
                        .Any(ug => conditionRequesterGroupIds.Contains(ug));
                case UserGroupOperator.IsNotInGroup:
                    return ticket => !ticket.Requester.AllGroups
                        .Select(gr => gr.UserGroupId)
                        .Any(ug => conditionRequesterGroupIds.Contains(ug));
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// An unassigned ticket never matches IsInGroup and always matches IsNotInGroup, so the
        /// two cases split all tickets between them.
        /// </summary>
        public Expression<Func<Ticket, bool>> GetFilterFunc(TicketAssigneeGroupViewCondition condition)
        {
            // Materialised with ToList, so the chosen group ids are read once here and the lambdas
            // capture a fixed list. An empty argument makes IsInGroup match nothing and
            // IsNotInGroup match every ticket.
            var conditionAssigneeGroupIds = condition.Argument.Select(u => u.Id).ToList();
            switch (condition.Operator)
            {
                case UserGroupOperator.IsInGroup:
                    // The null check comes first, so AllGroups is only read for tickets that have
                    // an assignee.
                    return ticket => ticket.Assignee != null && ticket.Assignee.AllGroups
                        .Select(gr => gr.UserGroupId)
                        .Any(ug => conditionAssigneeGroupIds.Contains(ug));
                case UserGroupOperator.IsNotInGroup:
                    return ticket => ticket.Assignee == null || !ticket.Assignee.AllGroups
                        .Select(gr => gr.UserGroupId)
                        .Any(ug => conditionAssigneeGroupIds.Contains(ug));
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Counts back from the current UTC time. For example, IsWithinLastDays with argument 7 at 12:00
        /// UTC on some day gives 12:00 UTC seven days earlier. A negative argument moves the cutoff
        /// into the future.
        /// </summary>
        private static DateTime GetSinceDate(Operators.DateOperator conditionOperator, int argument)
        {
            // Only the three within-last operators are valid here; any other DateOperator,
            // including the earlier-than and later-than ones used by the fixed-date overloads,
            // throws.
            switch (conditionOperator)
            {
                case Operators.DateOperator.IsWithinLastMinutes:
                    // Negating the argument turns a count back into an offset; for example, 30 at
                    // 09:45 UTC gives 09:15 UTC.
                    return SystemTime.UtcNow.AddMinutes(-argument);
                case Operators.DateOperator.IsWithinLastHours:
                    return SystemTime.UtcNow.AddHours(-argument);
                case Operators.DateOperator.IsWithinLastDays:
                    // DateTime throws ArgumentOutOfRangeException when the shifted time falls
                    // outside its range, so a huge argument fails here, while the filter is built.
                    return SystemTime.UtcNow.AddDays(-argument);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Both comparisons are strict, so the ticket whose display id equals the argument matches
        /// neither operator.
        /// </summary>
        private Expression<Func<Ticket, bool>> GetFilterFunc(TicketDisplayIdViewCondition condition)
        {
            switch (condition.Operator)
            {
                case DisplayIdOperator.IsLessThan: return t => t.DisplayId < condition.Argument;
                case DisplayIdOperator.IsGreaterThan: return t => t.DisplayId > condition.Argument;
                default: throw new ArgumentOutOfRangeException();
            }
        }

        private Expression<Func<Ticket, bool>> GetFilterFunc(TicketStatusViewCondition condition)
        {
            switch (condition.Operator)
            {
                case Operators.StatusOperator.Is:
                    // Statuses are compared as ints on both sides, so a chosen status matches the
                    // ticket status with the same numeric value; an empty list makes Is match
                    // nothing.
                    return t => condition.Argument.Any(s => (int)s == (int)t.Status);
                case Operators.StatusOperator.IsNot:
                    // An empty status list matches every ticket, so this stays the complement of
                    // Is.
                    return t => condition.Argument.All(s => (int)s != (int)t.Status);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The Is and IsNot cases mirror each other: a null argument gives a constant false or
        /// true, one id gives an equality test, and several ids give a Contains over an id array.
        /// Example: priorities 2 and 5 make IsNot match a ticket of priority 3 and reject one of
        /// priority 5.
        /// </summary>
        private Expression<Func<Ticket, bool>> GetFilterFunc(TicketPriorityViewCondition condition)
        {
            switch (condition.Operator)
            {
                case Operators.PriorityOperator.Is:
                    {
                        var prioritiesIds = condition.Argument?.Select(priority => priority.Id).ToArray();
                        if (prioritiesIds == null) return t => false;

                        // An empty, non-null list has length zero and falls through to the
                        // Contains test, which then matches no ticket; under IsNot the same list
                        // matches every ticket.
                        if (prioritiesIds.Length == 1) //optimization for Linq2Entity
                        {
                            var priorityId = prioritiesIds[0];
                            return t => t.Priority.Id == priorityId;
                        }

                        return t => prioritiesIds.Contains(t.Priority.Id);
                    }
                case Operators.PriorityOperator.IsNot:
                    {
                        var prioritiesIds = condition.Argument?.Select(priority => priority.Id).ToArray();
                        if (prioritiesIds == null) return t => true;

                        if (prioritiesIds.Length == 1) //optimization for Linq2Entity
                        {
                            var priorityId = prioritiesIds[0];
                            return t => t.Priority.Id != priorityId;
                        }

                        return t => !prioritiesIds.Contains(t.Priority.Id);
                    }
                case Operators.PriorityOperator.IsLessThan:
                    try
                    {
                        // Takes the Order of the chosen priority. With no priority,
                        // SingleOrDefault yields the default value of Order's type; with more than
                        // one, it throws InvalidOperationException, which this catch does not
                        // handle.
                        var priority = condition.Argument.Select(p => p.Order).SingleOrDefault();
                        // Compares Order values, not ids, so the result follows each priority's
                        // stored Order.
                        return t => t.Priority.Order < priority;
                    }
                    catch (NotFoundException<Priority>)
                    {
                        // When reading the argument raises NotFoundException for Priority, the
                        // filter matches every ticket and the exception does not propagate.
                        return t => true;
                    }
                case Operators.PriorityOperator.IsGreaterThan:
                    try
                    {
                        var priority = condition.Argument.Select(p => p.Order).SingleOrDefault();
                        return t => t.Priority.Order > priority;
                    }
                    catch (NotFoundException<Priority>)
                    {
                        return t => true;
                    }
                // These two operators read each priority's Default flag and need no argument.
                case Operators.PriorityOperator.IsDefault:
                    return t => t.Priority.Default;
                case Operators.PriorityOperator.IsNotDefault:
                    return t => !t.Priority.Default;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private Expression<Func<Ticket, bool>> GetFilterFunc(TicketSubjectViewCondition condition)
        {
            // Both the search strings and the subject are lowercased, which makes every operator
            // case-insensitive; lowercasing the strings is deferred until the lambda reads them.
            var searchStrings = condition.Strings.Select(s => s.ToLower());
            switch (condition.Operator)
            {
                case Operators.SubjectOperator.ContainsAtLeastOne:
                    // Example: the strings "printer" and "jam" with the subject "Paper JAM in
                    // tray" match ContainsAtLeastOne but not ContainsAll. An empty string list
                    // makes ContainsAtLeastOne match nothing, while DoesNotContainAny and
                    // ContainsAll match every ticket.
                    return t => searchStrings.Any(s => t.Subject.ToLower().Contains(s));
                case Operators.SubjectOperator.DoesNotContainAny:
                    return t => searchStrings.All(s => !t.Subject.ToLower().Contains(s));
                case Operators.SubjectOperator.ContainsAll:
                    return t => searchStrings.All(s => t.Subject.ToLower().Contains(s));
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Same shape as the priority filter: membership by category id with a single-id equality
        /// shortcut, plus two operators that read the category's Default flag.
        /// </summary>
        private Expression<Func<Ticket, bool>> GetFilterFunc(TicketCategoryViewCondition condition)
        {
            switch (condition.Operator)
            {
                case Operators.CategoryOperator.Is:
                    // A null argument means no categories were chosen: Is matches nothing and
                    // IsNot matches everything.
                    var categoryIds = condition.Argument?.Select(category => category.Id).ToArray();
                    if (categoryIds == null) return t => false;

                    // An empty, non-null list skips this branch and reaches Contains, which then
                    // matches no ticket.
                    if (categoryIds.Length == 1) //optimization for Linq2Entity
                    {
                        var categoryId = categoryIds[0];
                        return t => t.Category.Id == categoryId;
                    }

                    return t => categoryIds.Contains(t.Category.Id);
                case Operators.CategoryOperator.IsNot:
                    // The null check mirrors the Is case but returns true; an empty list likewise
                    // reaches the negated Contains and keeps every ticket.
                    var excludedCategoryIds = condition.Argument?.Select(category => category.Id).ToArray();
                    if (excludedCategoryIds == null) return t => true;

                    if (excludedCategoryIds.Length == 1)//optimization for Linq2Entity
                    {
                        var categoryId = excludedCategoryIds[0];
                        return t => t.Category.Id != categoryId;
                    }
                    return t => !excludedCategoryIds.Contains(t.Category.Id);
                case Operators.CategoryOperator.IsDefault:
                    return t => t.Category.Default;
                case Operators.CategoryOperator.IsNotDefault:
                    return t => !t.Category.Default;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Fixed-date LastUpdate filter, reached through the dynamic dispatch. Both comparisons are
        /// strict, and condition.Argument stays a member access inside the expression, so it is
        /// read when the expression is evaluated, not here.
        /// </summary>
        private Expression<Func<Ticket, bool>> GetFilterFunc(TicketLastUpdateViewCondition condition)
        {
            switch (condition.Operator)
            {
                case Operators.DateOperator.IsEarlierThan:
                    return t => t.LastUpdateDate < condition.Argument;
                case Operators.DateOperator.IsLaterThan:
                    return t => t.LastUpdateDate > condition.Argument;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Users are matched by the Id of each argument item cast to CoreUser; an item that is not
        /// a CoreUser makes the cast throw while the ids are collected.
        /// </summary>
        private Expression<Func<Ticket, bool>> GetFilterFunc(TicketRequesterViewCondition condition)
        {
            var userId = 0; //none of the users could have Id == 0

            switch (condition.Operator)
            {
                case Operators.RequesterOperator.Is:
                    {
                        // ToArray forces the casts and id reads now, so the lambdas capture a
                        // fixed id array.
                        var userIds = condition.Argument?.Select(u => ((CoreUser)u).Id).ToArray();
                        if (userIds == null) return t => false;

                        if (userIds.Length == 1) //optimization for Linq2Entity
                        {
                            userId = userIds[0];
                            // Tickets with no requester never match Is.
                            return t => t.Requester != null && t.Requester.Id == userId;
                        }

                        // Example: chosen requesters 4 and 9 match a ticket from requester 9, and
                        // reject one from requester 6 or one with no requester.
                        return t => t.Requester != null && userIds.Contains(t.Requester.Id);
                    }
                case Operators.RequesterOperator.IsNot:
                    {
                        var userIds = condition.Argument?.Select(u => ((CoreUser)u).Id).ToArray();
                        if (userIds == null) return t => true;

                        if (userIds.Length == 1) //optimization for Linq2Entity
                        {
                            userId = userIds[0];
                            // Tickets with no requester always match IsNot, keeping it the
                            // complement of Is.
                            return t => t.Requester == null || t.Requester.Id != userId;
                        }

                        return t => t.Requester == null || !userIds.Contains(t.Requester.Id);
                    }
                // IsDeleted, IsDisabled and IsAnonymous ignore the argument. IsDisabled leaves out
                // deleted users, so a requester who is both deleted and disabled counts only under
                // IsDeleted.
                case Operators.RequesterOperator.IsDeleted:
                    return t => t.Requester != null && t.Requester.Deleted;
                case Operators.RequesterOperator.IsDisabled:
                    return t => t.Requester != null && !t.Requester.Enabled && !t.Requester.Deleted;
                // A ticket with no requester counts as anonymous.
                case Operators.RequesterOperator.IsAnonymous:
                    return t => t.Requester == null;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Follows the requester filter case for case for Is and IsNot, treating a missing assignee
        /// the way that filter treats a missing requester.
        /// </summary>
        private Expression<Func<Ticket, bool>> GetFilterFunc(TicketAssigneeViewCondition condition)
        {
            var userId = 0; //none of the users could have Id == 0

            switch (condition.Operator)
            {
                case Operators.AssigneeOperator.Is:
                    {
                        // Same cast and eager ToArray as in the requester filter; an empty array
                        // falls through to Contains and matches no ticket under Is.
                        var userIds = condition.Argument?.Select(u => ((CoreUser)u).Id).ToArray();
                        if (userIds == null) return t => false;

                        if (userIds.Length == 1) //optimization for Linq2Entity
                        {
                            userId = userIds[0];
                            // Unassigned tickets never match Is.
                            return t => t.Assignee != null && t.Assignee.Id == userId;
                        }

                        return t => t.Assignee != null && userIds.Contains(t.Assignee.Id);
                    }
                case Operators.AssigneeOperator.IsNot:
                    {
                        var userIds = condition.Argument?.Select(u => ((CoreUser)u).Id).ToArray();
                        if (userIds == null) return t => true;

                        if (userIds.Length == 1) //optimization for Linq2Entity
                        {
                            userId = userIds[0];
                            // Unassigned tickets always match IsNot.
                            return t => t.Assignee == null || t.Assignee.Id != userId;
                        }

                        return t => t.Assignee == null || !userIds.Contains(t.Assignee.Id);
                    }
                // IsSet and IsNotSet split tickets by whether an assignee is present, and neither
                // needs an argument.
                case Operators.AssigneeOperator.IsSet:
                    return t => t.Assignee != null;
                case Operators.AssigneeOperator.IsNotSet:
                    return t => t.Assignee == null;
                // IsDeleted and IsDisabled read the assignee's flags; an assignee who is both
                // disabled and deleted counts only under IsDeleted.
                case Operators.AssigneeOperator.IsDeleted:
                    return t => t.Assignee.Deleted;
                case Operators.AssigneeOperator.IsDisabled:
                    return t => !t.Assignee.Enabled && !t.Assignee.Deleted;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The ids and the single id are worked out once before the switch, so both operators share
        /// them.
        /// </summary>
        private Expression<Func<Ticket, bool>> GetFilterFunc(TicketRelatedDeviceViewCondition condition)
        {
            var deviceIds = condition.Argument?.Select(u => u.Id).ToArray();
            var deviceId = 0; //none of the devices could have Id == 0
            // The single id is filled in only for a one-element list; for null or several ids it
            // keeps its starting value, and those paths never read it.
            if (deviceIds != null && deviceIds.Length == 1) deviceId = deviceIds[0];

            switch (condition.Operator)
            {
                case Operators.RelatedDeviceOperator.Is:
                    // Tickets without a related device never match Is.
                    if (deviceIds == null) return t => false;

                    // An empty list passes the null check and reaches Contains, so Is matches no
                    // ticket.
                    if (deviceIds.Length == 1) //optimization for Linq2Entity
                    {
                        return t => t.RelatedDevice != null && t.RelatedDevice.Id == deviceId;
                    }

                    return t => t.RelatedDevice != null && deviceIds.Contains(t.RelatedDevice.Id);
                case Operators.RelatedDeviceOperator.IsNot:
                    // Tickets without a related device always match IsNot.
                    if (deviceIds == null) return t => true;

                    if (deviceIds.Length == 1) //optimization for Linq2Entity
                    {
                        return t => t.RelatedDevice == null || t.RelatedDevice.Id != deviceId;
                    }

                    return t => t.RelatedDevice == null || !deviceIds.Contains(t.RelatedDevice.Id);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// A ticket reaches a department only through its related device, so both links are checked
        /// for null before the department id is read.
        /// </summary>
        private Expression<Func<Ticket, bool>> GetFilterFunc(TicketRelatedDeviceDepartmentViewCondition condition)
        {
            var departmentIds = condition.Argument?.Select(u => u.Id).ToArray();
            var departmentId = 0; //none of the departments could have Id == 0
            // Filled in only for a one-element list, as in the device filter.
            if (departmentIds != null && departmentIds.Length == 1) departmentId = departmentIds[0];

            switch (condition.Operator)
            {
                case Operators.RelatedDeviceDepartmentOperator.Is:
                    // A null argument gives a constant false here and a constant true under IsNot.
                    if (departmentIds == null) return t => false;

                    if (departmentIds.Length == 1) //optimization for Linq2Entity
                    {
                        // Example: choosing department 7 matches a ticket whose device sits in
                        // department 7, and rejects tickets without a device or whose device has
                        // no department.
                        return t => t.RelatedDevice != null && t.RelatedDevice.Department != null && t.RelatedDevice.Department.Id == departmentId;
                    }

                    return t => t.RelatedDevice != null && t.RelatedDevice.Department != null && departmentIds.Contains(t.RelatedDevice.Department.Id);
                case Operators.RelatedDeviceDepartmentOperator.IsNot:
                    if (departmentIds == null) return t => true;

                    if (departmentIds.Length == 1) //optimization for Linq2Entity
                    {
                        // Both missing links count as a match for IsNot, making it the complement
                        // of Is.
                        return t => t.RelatedDevice == null || t.RelatedDevice.Department == null || t.RelatedDevice.Department.Id != departmentId;
                    }

                    return t => t.RelatedDevice == null || t.RelatedDevice.Department == null || !departmentIds.Contains(t.RelatedDevice.Department.Id);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Fixed-date creation filter, chosen through the dynamic dispatch. Both comparisons are
        /// strict, and condition.Argument stays inside the expression, so it is read when the
        /// expression is evaluated.
        /// </summary>
        private Expression<Func<Ticket, bool>> GetFilterFunc(TicketCreationDateViewCondition condition)
        {
            switch (condition.Operator)
            {
                case Operators.DateOperator.IsEarlierThan:
                    return t => t.CreationDate < condition.Argument;
                case Operators.DateOperator.IsLaterThan:
                    return t => t.CreationDate > condition.Argument;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Ignores the condition's own data, so the result depends only on who is calling.
        /// </summary>
        private Expression<Func<Ticket, bool>> GetFilterFunc(TicketWatchedViewCondition condition)
        {
            // The current user is read when the filter is built, so the captured id belongs to the
            // user at build time.
            var userId = ((CoreUser)_originContext.CurrentUser()).Id;
            // Matches when that id is among the ticket's watchers, so a ticket with no watchers
            // never matches.
            return t => t.Watchers.Any(user => user.Id == userId);
        }

        /// <summary>
        /// Every operator except IsNotSet requires an approval decision result on the ticket, so
        /// tickets without an approval path match only IsNotSet.
        /// </summary>
        private Expression<Func<Ticket, bool>> GetFilterFunc(ApprovalPathViewCondition condition)
        {
            // The current user's id is only a starting value. The HasApprover and NeedsApproverDecisionFrom
            // branches overwrite it with the chosen approver before using it.
            var userId = ((CoreUser)_originContext.CurrentUser()).Id;

            switch (condition.Operator)
            {
                case ApprovalPathOperator.IsSet:
                    return t => t.ApprovalDecisionResult != null;
                case ApprovalPathOperator.IsNotSet:
                    return t => t.ApprovalDecisionResult == null;
                // Approver entries without a user are skipped, and the approver's own result is
                // not checked. Example: chosen approvers 11 and 15 match a ticket whose approvers
                // include user 15, whatever that approver decided.
                case ApprovalPathOperator.HasApprover:
                    {
                        // A null argument matches no ticket; an empty list reaches Contains and
                        // also matches none.
                        var userIds = condition.Argument?.Select(u => ((CoreUser)u).Id).ToArray();
                        if (userIds == null) return t => false;

                        if (userIds.Length == 1) //optimization for Linq2Entity
                        {
                            userId = userIds[0];
                            return t => t.ApprovalDecisionResult != null &&
                                t.Approvers.Any(p => p.User != null && p.User.Id == userId);
                        }

                        return t => t.ApprovalDecisionResult != null &&
                            t.Approvers.Any(p => p.User != null && userIds.Contains(p.User.Id));
                    }
                case ApprovalPathOperator.NeedsApproverDecisionFrom:
                    {
                        var userIds = condition.Argument?.Select(u => ((CoreUser)u).Id).ToArray();
                        if (userIds == null) return t => false;

                        if (userIds.Length == 1) //optimization for Linq2Entity
                        {
                            userId = userIds[0];
                            // Also requires the InApproval status, so tickets that have left
                            // approval drop out even if this approver is still pending on them.
                            return t => (int)t.Status == (int)TicketStatus.InApproval &&
                                t.ApprovalDecisionResult != null &&
                                t.Approvers.Any(p => p.User != null && p.User.Id == userId && p.Result == ApprovalResultType.Pending);
                        }

                        return t => (int)t.Status == (int)TicketStatus.InApproval &&
                            t.ApprovalDecisionResult != null &&
                            t.Approvers.Any(p => p.User != null && userIds.Contains(p.User.Id) && p.Result == ApprovalResultType.Pending);
                    }
                // These cases compare the ticket's overall decision result, not the results of
                // individual approvers.
                case ApprovalPathOperator.IsAccepted:
                    return t => t.ApprovalDecisionResult != null &&
                        t.ApprovalDecisionResult == ApprovalResultType.Accepted;
                case ApprovalPathOperator.IsRejected:
                    return t => t.ApprovalDecisionResult != null &&
                        t.ApprovalDecisionResult == ApprovalResultType.Rejected;
                case ApprovalPathOperator.IsPending:
                    return t => t.ApprovalDecisionResult != null &&
                        t.ApprovalDecisionResult == ApprovalResultType.Pending;
                // Matches decided tickets only, leaving out those still pending and those without
                // an approval path.
                case ApprovalPathOperator.IsAcceptedOrRejected:
                    return t => t.ApprovalDecisionResult != null &&
                        (t.ApprovalDecisionResult == ApprovalResultType.Accepted ||
                         t.ApprovalDecisionResult == ApprovalResultType.Rejected);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
