/*
 * Turns domain ticket-filter conditions into REST condition resources. Present reads the
 * condition's Subject, casts it to the matching concrete condition type and hands it to one of the
 * PresentViewCondition overloads. Each overload copies Subject and Operator and maps Argument.
 * Plain values such as ints, statuses and dates pass through as they are. Entities such as
 * categories, priorities, devices, departments and user groups go through the injected presenters,
 * and users go through the ToRest extension. The only state is the five presenters set once in the
 * constructor, so one instance can present any number of conditions.
 */
using System;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators;
using Tallarel.Helpdesk.RestModels.Resources.CustomFiltering;
using Tallarel.Helpdesk.RestModels.Resources.Users;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CustomFilteringPresenters
{
    public class ViewConditionPresenter : IPresenter<ViewCondition, ViewBaseCondition>
    {
        private readonly IPresenter<DomainModel.Category, RestModels.Resources.Categories.Category> _categoryPresenter;
        private readonly IPresenter<DomainModel.DevicesAndDepartments.Device, Tallarel.HelpDesk.Domain.Model.Devices.Rest.Device> _devicePresenter;
        private readonly IPresenter<DomainModel.DevicesAndDepartments.Department, Tallarel.HelpDesk.Domain.Model.Devices.Rest.Department> _departmentPresenter;
        private readonly IPresenter<DomainModel.Priority, RestModels.Resources.Priorities.Priority> _priorityPresenter;
        private readonly IPresenter<DomainModel.Users.UserGroup, Tallarel.Helpdesk.RestModels.Resources.Users.UserGroup> _userGroupPresenter;

        /// <summary>
        /// Stores the presenters without null checks. A null presenter therefore fails only when a
        /// condition of its subject is presented with a non-empty argument list. Note that the
        /// parameter order, with priority first, differs from the field order.
        /// </summary>
        public ViewConditionPresenter(IPresenter<DomainModel.Priority, RestModels.Resources.Priorities.Priority> priorityPresenter,
            IPresenter<DomainModel.Category, RestModels.Resources.Categories.Category> categoryPresenter,
            IPresenter<DomainModel.DevicesAndDepartments.Device, Tallarel.HelpDesk.Domain.Model.Devices.Rest.Device> devicePresenter,
            IPresenter<DomainModel.Users.UserGroup, Tallarel.Helpdesk.RestModels.Resources.Users.UserGroup> userGroupPresenter,
            IPresenter<DomainModel.DevicesAndDepartments.Department, Tallarel.HelpDesk.Domain.Model.Devices.Rest.Department> departmentPresenter)
        {
            _priorityPresenter = priorityPresenter;
            _categoryPresenter = categoryPresenter;
            _devicePresenter = devicePresenter;
            _userGroupPresenter = userGroupPresenter;
            _departmentPresenter = departmentPresenter;
        }

        public ViewBaseCondition Present(ViewCondition presentable)
        {
            // Subject alone decides the cast. A condition whose runtime type disagrees with its
            // Subject throws InvalidCastException here rather than reaching an overload.
            switch (presentable.Subject)
            {
                case Subject.DisplayId:
                    return PresentViewCondition((TicketDisplayIdViewCondition)presentable);
                case Subject.Status:
                    return PresentViewCondition((TicketStatusViewCondition)presentable);
                case Subject.Priority:
                    return PresentViewCondition((TicketPriorityViewCondition)presentable);
                case Subject.Subject:
                    return PresentViewCondition((TicketSubjectViewCondition)presentable);
                case Subject.Category:
                    return PresentViewCondition((TicketCategoryViewCondition)presentable);
                case Subject.LastUpdate:
                    // The dynamic cast defers overload choice to run time. The binder picks the
                    // PresentViewCondition overload whose parameter best matches the actual
                    // object, so a TicketLastUpdateViewCondition and a
                    // TicketLastUpdateWithinRangeViewCondition reach different overloads. An
                    // object matching no overload throws a RuntimeBinderException.
                    return PresentViewCondition((dynamic)presentable);
                case Subject.Requester:
                    return PresentViewCondition((TicketRequesterViewCondition)presentable);
                case Subject.Assignee:
                    return PresentViewCondition((TicketAssigneeViewCondition)presentable);
                case Subject.RelatedDevice:
                    return PresentViewCondition((TicketRelatedDeviceViewCondition)presentable);
                case Subject.RelatedDeviceDepartment:
                    return PresentViewCondition((TicketRelatedDeviceDepartmentViewCondition)presentable);
                case Subject.CreationDate:
                    // Same runtime dispatch as LastUpdate: TicketCreationDateViewCondition and
                    // TicketCreationWithinRangeViewCondition each bind to their own overload.
                    return PresentViewCondition((dynamic)presentable);
                case Subject.AssigneeGroup:
                    return PresentViewCondition((TicketAssigneeGroupViewCondition)presentable);
                case Subject.RequesterGroup:
                    return PresentViewCondition((TicketRequesterGroupViewCondition)presentable);
                case Subject.ApprovalPath:
                    return PresentViewCondition((ApprovalPathViewCondition)presentable);
                // The watched condition keeps its Subject, so the client still sees the slot, but
                // it carries no operator or argument.
                case Subject.Watched:
                    return new EmptyViewCondition { Subject = presentable.Subject };
                default:
                    // Reached for any Subject not listed above, including integer values cast to
                    // Subject that name no member. The exception carries no parameter name.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Each domain group is presented through _userGroupPresenter, preserving order: two groups
        /// in gives two REST groups out. ToArray runs the presenter immediately. With no
        /// null-conditional, a null Argument makes Select throw ArgumentNullException.
        /// </summary>
        private ViewBaseCondition PresentViewCondition(Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.TicketRequesterGroupViewCondition presentable)
        {
            var restViewCondition = new ViewConditionMultipleArguments<UserGroupOperator, Tallarel.Helpdesk.RestModels.Resources.Users.UserGroup>
            {
                Subject = presentable.Subject,
                Operator = presentable.Operator,
                Argument = presentable.Argument.Select(userGroup => _userGroupPresenter.Present(userGroup)).ToArray()
            };

            return restViewCondition;
        }

        /// <summary>
        /// Identical mapping to the requester-group overload. Only the Subject value copied from
        /// the source distinguishes the two results.
        /// </summary>
        private ViewBaseCondition PresentViewCondition(Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.TicketAssigneeGroupViewCondition presentable)
        {
            var restViewCondition = new ViewConditionMultipleArguments<UserGroupOperator, Tallarel.Helpdesk.RestModels.Resources.Users.UserGroup>
            {
                Subject = presentable.Subject,
                Operator = presentable.Operator,
                Argument = presentable.Argument.Select(userGroup => _userGroupPresenter.Present(userGroup)).ToArray()
            };

            return restViewCondition;
        }

        /// <summary>
        /// A single int id is copied unchanged, so the REST shape is a single-argument condition
        /// rather than a list.
        /// </summary>
        private ViewBaseCondition PresentViewCondition(TicketDisplayIdViewCondition presentable)
        {
            var restViewCondition = new ViewConditionSingleArgument<DisplayIdOperator, int>
            {
                Subject = presentable.Subject,
                Operator = presentable.Operator,
                Argument = presentable.Argument
            };

            return restViewCondition;
        }

        private ViewBaseCondition PresentViewCondition(TicketStatusViewCondition presentable)
        {
            // Statuses stay as domain TicketStatus values and are only copied into a new array,
            // without any presenter. A null Argument throws from ToArray.
            var restViewCondition = new ViewConditionMultipleArguments<StatusOperator, DomainModel.Tickets.TicketStatus>
            {
                Subject = presentable.Subject,
                Operator = presentable.Operator,
                Argument = presentable.Argument.ToArray()
            };

            return restViewCondition;
        }

        private ViewBaseCondition PresentViewCondition(TicketPriorityViewCondition presentable)
        {
            // The null-conditional means a null Argument yields a null REST Argument instead of an
            // exception; an empty list yields an empty array.
            var restViewCondition = new ViewConditionMultipleArguments<PriorityOperator, RestModels.Resources.Priorities.Priority>
            {
                Subject = presentable.Subject,
                Operator = presentable.Operator,
                Argument = presentable.Argument?.Select(p => _priorityPresenter.Present(p)).ToArray()
            };

            return restViewCondition;
        }

        private ViewBaseCondition PresentViewCondition(TicketSubjectViewCondition presentable)
        {
            // The REST argument comes from CommaSeparatedStrings, not from Argument, so the client
            // receives one string rather than an array of strings.
            var restViewCondition = new ViewConditionSingleArgument<SubjectOperator, string>
            {
                Subject = presentable.Subject,
                Operator = presentable.Operator,
                Argument = presentable.CommaSeparatedStrings
            };

            return restViewCondition;
        }

        private ViewBaseCondition PresentViewCondition(TicketCategoryViewCondition presentable)
        {
            // Like priorities, a null category list becomes a null REST argument, and each
            // category is converted by _categoryPresenter.
            var restViewCondition = new ViewConditionMultipleArguments<CategoryOperator, RestModels.Resources.Categories.Category>
            {
                Subject = presentable.Subject,
                Operator = presentable.Operator,
                Argument = presentable.Argument?.Select(c => _categoryPresenter.Present(c)).ToArray()
            };

            return restViewCondition;
        }

        private ViewBaseCondition PresentViewCondition(TicketLastUpdateViewCondition presentable)
        {
            // The date argument is passed through as object with no conversion, so its runtime
            // type reaches the REST layer unchanged, and null stays null.
            var restViewCondition = new ViewConditionSingleArgument<DateOperator, object>
            {
                Subject = presentable.Subject,
                Operator = presentable.Operator,
                Argument = presentable.Argument
            };

            return restViewCondition;
        }

        private ViewBaseCondition PresentViewCondition(TicketRequesterViewCondition presentable)
        {
            // Each requester is converted with the ToRest extension rather than an injected
            // presenter. A null Argument throws ArgumentNullException from Select.
            var restViewCondition = new ViewConditionMultipleArguments<RequesterOperator, Tallarel.HelpDesk.Domain.Model.Users.Rest.User>
            {
                Subject = presentable.Subject,
                Operator = presentable.Operator,
                Argument = presentable.Argument.Select(r => r.ToRest()).ToArray()
            };

            return restViewCondition;
        }

        private ViewBaseCondition PresentViewCondition(ApprovalPathViewCondition presentable)
        {
            // Approval-path users are converted exactly like requesters, with ToRest per user and
            // the same failure on a null list.
            var restViewCondition = new ViewConditionMultipleArguments<ApprovalPathOperator, Tallarel.HelpDesk.Domain.Model.Users.Rest.User>
            {
                Subject = presentable.Subject,
                Operator = presentable.Operator,
                Argument = presentable.Argument.Select(r => r.ToRest()).ToArray()
            };

            return restViewCondition;
        }

        private ViewBaseCondition PresentViewCondition(TicketAssigneeViewCondition presentable)
        {
            // Assignees get an extra AsUserExtended step after ToRest. The result is stored in a
            // User array, so whatever AsUserExtended returns must be assignable to User. Unlike
            // requesters, a null list becomes a null REST argument.
            var restViewCondition = new ViewConditionMultipleArguments<AssigneeOperator, Tallarel.HelpDesk.Domain.Model.Users.Rest.User>
            {
                Subject = presentable.Subject,
                Operator = presentable.Operator,
                Argument = presentable.Argument?.Select(u => u.ToRest().AsUserExtended()).ToArray()
            };

            return restViewCondition;
        }

        private ViewBaseCondition PresentViewCondition(TicketRelatedDeviceViewCondition presentable)
        {
            // Devices go through _devicePresenter one by one; a null list passes through as null.
            var restViewCondition = new ViewConditionMultipleArguments<RelatedDeviceOperator, Tallarel.HelpDesk.Domain.Model.Devices.Rest.Device>
            {
                Subject = presentable.Subject,
                Operator = presentable.Operator,
                Argument = presentable.Argument?.Select(d => _devicePresenter.Present(d)).ToArray()
            };

            return restViewCondition;
        }

        private ViewBaseCondition PresentViewCondition(TicketRelatedDeviceDepartmentViewCondition presentable)
        {
            // Departments go through _departmentPresenter one by one; a null list passes through
            // as null.
            var restViewCondition = new ViewConditionMultipleArguments<RelatedDeviceDepartmentOperator, Tallarel.HelpDesk.Domain.Model.Devices.Rest.Department>
            {
                Subject = presentable.Subject,
                Operator = presentable.Operator,
                Argument = presentable.Argument?.Select(d => _departmentPresenter.Present(d)).ToArray()
            };

            return restViewCondition;
        }

        private ViewBaseCondition PresentViewCondition(TicketCreationDateViewCondition presentable)
        {
            // Same pass-through as the last-update overload. The date object, or null, reaches the
            // client unchanged.
            var restViewCondition = new ViewConditionSingleArgument<DateOperator, object>
            {
                Subject = presentable.Subject,
                Operator = presentable.Operator,
                Argument = presentable.Argument
            };

            return restViewCondition;
        }
        
        private ViewBaseCondition PresentViewCondition(TicketLastUpdateWithinRangeViewCondition presentable)
        {
            // The range argument is sent as its ToString() text, so the REST value's format is
            // whatever that type's ToString produces. Unlike the plain date overloads, a null
            // Argument throws NullReferenceException here.
            var restViewCondition  = new ViewConditionSingleArgument<DateOperator, object>
            {
                Subject = presentable.Subject,
                Operator = presentable.Operator,
                Argument = presentable.Argument.ToString()
            };

            return restViewCondition;
        }
        
        private ViewBaseCondition PresentViewCondition(TicketCreationWithinRangeViewCondition presentable)
        {
            // Mirrors the last-update range overload: the creation range is rendered through
            // ToString(), and a null Argument throws.
            var restViewCondition = new ViewConditionSingleArgument<DateOperator, object>
            {
                Subject = presentable.Subject,
                Operator = presentable.Operator,
                Argument = presentable.Argument.ToString()
            };

            return restViewCondition;
        }
    }
}
