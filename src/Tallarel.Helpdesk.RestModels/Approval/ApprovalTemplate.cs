/*
 * Converts approval templates and ticket approval state from domain objects into REST DTOs, and
 * declares those DTO shapes. Template headers are filled by a generic ToRest that can write into a
 * caller-supplied subclass instance, and ToRestWithPositions uses this to attach the positions
 * sorted by Order. Each template position becomes one of four DTO subclasses, chosen by its
 * EmptyUserType, and the polymorphic JSON converter tells them apart by a "mode" discriminator.
 * Ticket approval paths follow the same pattern: a header filled into a supplied or new instance,
 * plus positions whose Mode comes from the same EmptyUserType mapping.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.HelpDesk.Domain.Command.Tickets.Approval;
using Tallarel.HelpDesk.Domain.Command.Tickets.Approval.Template;
using Tallarel.HelpDesk.Domain.Model.Categories.Rest;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Newtonsoft.Json;
using NJsonSchema.Converters;

namespace Tallarel.Helpdesk.RestModels.Approval
{
    public class AddedPositionOrder
    {
        /// <summary>
        /// Ordered position’s order in the approval path 
        /// </summary>
        public int Order { get; set; }
    }

    public class ApprovalTemplateDto : ApprovalTemplateHeaderDto
    {
        [Required]
        public ApprovalTemplatePositionDtoBase[] Positions { get; set; }
    }

    public class ApprovalTemplateHeaderDto
    {
        [Required]
        public Guid Id { get; set; }

        [Required]
        public string Name { get; set; }

        /// <summary>
        /// 0 - None - no approvers should be set. They will be assigned randomly from memberes of approvers user group.
        /// 1 - ChaoticList - any seat may be filled on creation or during approval process.
        /// 2 - OrderedList - ordering is important. Seats must be filled in the given order, one after another.
        /// </summary>
        [Required]
        public ApprovalPathTypeEnum Type { get; set; }

        [Required]
        public SimpleCategoryDto[] Categories { get; set; }

        [Required]
        public User Creator { get; set; }

        [Required]
        public DateTime LastUpdate { get; set; }
    }

    public static class ApprovalTemplateHeaderDtoExtensions
    {
        /// <summary>
        /// Copies only the header fields onto rest and creates a new T only when none is passed, so
        /// a subclass instance with extra fields already set keeps them. item must not be null,
        /// because its members are read without a check.
        /// </summary>
        public static T ToRest<T>(this DomainModel.Approvals.ApprovalTemplate item, T rest = null)
            where T : ApprovalTemplateHeaderDto, new()
        {
            if (rest == null)
                rest = new T();

            rest.Id = item.Id;
            rest.Name = item.Name;
            rest.Type = item.ApprovalPathType;
            rest.Categories = item.Categories.ToRest();
            rest.Creator = item.Creator.ToRest();
            rest.LastUpdate = item.LastUpdate;

            return rest;
        }

        public static ApprovalTemplateDto ToRestWithPositions(this DomainModel.Approvals.ApprovalTemplate item)
        {
            // A null template gives null rather than an empty DTO. The check has to come first
            // because the initializer below reads item.Positions before ToRest runs.
            if (item == null)
                return null;

            // Positions are set on the new DTO first, and ToRest then adds the header fields
            // without touching them.
            return item.ToRest(new ApprovalTemplateDto()
            {
                Positions = item.Positions.ToRest()
            });
        }
    }

    /// <summary>
    /// The converter writes a "mode" property holding one of the names listed here, and on reading
    /// it uses that name to pick which subclass to create.
    /// </summary>
    [JsonInheritanceConverter(typeof(ApprovalTemplatePositionDtoBase), "mode")]
    [JsonInheritance(nameof(ApprovalTemplatePositionDtoMode.UserIsSet), typeof(ApprovalTemplatePositionDtoUserIsSet))]
    [JsonInheritance(nameof(ApprovalTemplatePositionDtoMode.UserToSet), typeof(ApprovalTemplatePositionDtoUserToSet))]
    [JsonInheritance(nameof(ApprovalTemplatePositionDtoMode.UserToSetOnCreateTicket),
        typeof(ApprovalTemplatePositionDtoUserToSetOnCreateTicket))]
    [JsonInheritance(nameof(ApprovalTemplatePositionDtoMode.AutoAssignSupervisor),
        typeof(ApprovalTemplatePositionDtoAutoAssignSupervisor))]
    public abstract class ApprovalTemplatePositionDtoBase
    {
        /// <summary>
        /// Mode has no setter, so each subclass fixes it here to the value that matches its
        /// discriminator name.
        /// </summary>
        protected ApprovalTemplatePositionDtoBase(ApprovalTemplatePositionDtoMode mode)
        {
            Mode = mode;
        }

        [Required]
        public ApprovalTemplatePositionDtoMode Mode { get; }

        public string Hint { get; set; }
    }

    /// <summary>
    /// Produced when the domain position has no EmptyUserType. Value carries the fixed approver.
    /// </summary>
    public class ApprovalTemplatePositionDtoUserIsSet : ApprovalTemplatePositionDtoBase
    {
        public ApprovalTemplatePositionDtoUserIsSet() : base(ApprovalTemplatePositionDtoMode.UserIsSet)
        {
        }

        [Required]
        public User Value { get; set; }
    }

    /// <summary>
    /// Produced for EmptyUserType Support and carries no user.
    /// </summary>
    public class ApprovalTemplatePositionDtoUserToSet : ApprovalTemplatePositionDtoBase
    {
        public ApprovalTemplatePositionDtoUserToSet() : base(ApprovalTemplatePositionDtoMode.UserToSet)
        {
        }
    }

    /// <summary>
    /// Produced for EmptyUserType User and carries no user.
    /// </summary>
    public class ApprovalTemplatePositionDtoUserToSetOnCreateTicket : ApprovalTemplatePositionDtoBase
    {
        public ApprovalTemplatePositionDtoUserToSetOnCreateTicket() : base(ApprovalTemplatePositionDtoMode
            .UserToSetOnCreateTicket)
        {
        }
    }

    /// <summary>
    /// Produced for EmptyUserType AutoAssignSupervisor. FallbackUser is filled from the domain
    /// position's User.
    /// </summary>
    public class ApprovalTemplatePositionDtoAutoAssignSupervisor : ApprovalTemplatePositionDtoBase
    {
        public ApprovalTemplatePositionDtoAutoAssignSupervisor() : base(ApprovalTemplatePositionDtoMode
            .AutoAssignSupervisor)
        {
        }

        [Required]
        public User FallbackUser { get; set; }
    }

    public static class ApprovalTemplatePositionDtoExtensions
    {
        /// <summary>
        /// Chooses the subclass from EmptyUserType. Null gives UserIsSet with the position's user,
        /// Support gives UserToSet, User gives UserToSetOnCreateTicket, and AutoAssignSupervisor
        /// gives AutoAssignSupervisor with the user as FallbackUser. Hint is copied in every case.
        /// </summary>
        public static ApprovalTemplatePositionDtoBase ToRest(this ApprovalTemplatePosition e, int order)
        {
            if (e.EmptyUserType == null)
                return new ApprovalTemplatePositionDtoUserIsSet()
                {
                    Value = e?.User.ToRest(),
                    Hint = e.Hint
                };

            switch (e.EmptyUserType.Value)
            {
                case PositionEmptyUserTypeEnum.Support:
                    return new ApprovalTemplatePositionDtoUserToSet
                    {
                        Hint = e.Hint
                    };

                case PositionEmptyUserTypeEnum.User:
                    return new ApprovalTemplatePositionDtoUserToSetOnCreateTicket
                    {
                        Hint = e.Hint
                    };

                case PositionEmptyUserTypeEnum.AutoAssignSupervisor:
                    return new ApprovalTemplatePositionDtoAutoAssignSupervisor
                    {
                        FallbackUser = e?.User.ToRest(),
                        Hint = e.Hint
                    };

                // Any other value, such as an undefined number cast to the enum, throws instead of
                // producing a DTO.
                default:
                    throw new ArgumentOutOfRangeException(nameof(e.EmptyUserType), e.EmptyUserType, null);
            }
        }

        /// <summary>
        /// A null collection gives an empty array, never null.
        /// </summary>
        public static ApprovalTemplatePositionDtoBase[] ToRest(this ICollection<ApprovalTemplatePosition> c)
        {
            // Sorts by the domain Order before converting, so positions with Order 3, 1, 2 come
            // out as 1, 2, 3. The array index is the only trace of path order, because the
            // position DTOs have no Order field.
            if (c != null)
                return c.OrderBy(p => p.Order).Select((i, o) => i.ToRest(o)).ToArray();

            return new ApprovalTemplatePositionDtoBase[0];
        }
    }

    public class DecisionDto
    {
        [Required]
        public bool Accept { get; set; }

        public string Content { get; set; }
    }

    public class TicketApprovalPathDto
    {
        /// <summary>
        /// Approval decision result
        /// </summary>
        [Required]
        public ApprovalResultType DecisionResult { get; set; }

        /// <summary>
        /// Approval path type
        /// </summary>
        [Required]
        public ApprovalPathTypeEnum Type { get; set; }
    }

    public class TicketApprovalPathDtoWithPosition : TicketApprovalPathDto
    {
        [Required]
        public TicketApprovalPositionDto[] Positions { get; set; }
    }

    public class TicketApprovalPositionDto
    {
        [Required]
        public int Order { get; set; }

        [Required]
        public ApprovalResultType Result { get; set; }

        public User User { get; set; }

        /// <summary>
        /// 0 - users is set - user property contains current user
        /// 1 - any approver - user property is null
        /// 2 - any approver on crete ticket - user property is null
        /// 3 - auto assign supervisor - user property contain assigned user
        /// </summary>
        [Required]
        public ApprovalTemplatePositionDtoMode Mode { get; set; }

        [Required]
        public string Hint { get; set; }
    }

    public static class TicketApprovalPathDtoExtensions
    {
        /// <summary>
        /// Fills the supplied instance, or a new T, with the decision result and path type.
        /// </summary>
        public static T ToApprovalPathRest<T>(this Ticket item, T rest = null)
            where T : TicketApprovalPathDto, new()
        {
            // A null ticket, or a ticket with no ApprovalDecisionResult, gives no approval path at
            // all, even if a path type is set.
            if (item?.ApprovalDecisionResult == null)
                return null;

            rest = rest ?? new T();

            rest.DecisionResult = item.ApprovalDecisionResult.Value;
            // A missing path type on the ticket is reported as 0, which names no path type.
            rest.Type = item.ApprovalPathType ?? default;

            return rest;
        }

        public static TicketApprovalPathDtoWithPosition ToApprovalPathRestWithPositions(this Ticket item)
        {
            // Checked here as well because the Positions initializer below reads item.Approvers
            // before ToApprovalPathRest reaches its own check. Without this check a null ticket
            // would throw.
            if (item?.ApprovalDecisionResult == null)
                return null;

            // Positions are converted first and then sorted by Order, so the array follows Order
            // whatever the order of Approvers.
            return item.ToApprovalPathRest(new TicketApprovalPathDtoWithPosition
            {
                Positions = item.Approvers.Select(a => a.ToRest(a.Order))
                    .OrderBy(p => p.Order).ToArray()
            });
        }

        /// <summary>
        /// Order is taken from the position itself, a null User stays null, and Mode is derived
        /// from EmptyUserType by the mapping below.
        /// </summary>
        public static TicketApprovalPositionDto ToRest(this TicketApprovalPathPosition a, int order)
        {
            return new TicketApprovalPositionDto()
            {
                Order = a.Order,
                Result = a.Result,
                User = a.User?.ToRest(),
                Mode = a.EmptyUserType.ToRest(),
                Hint = a.Hint
            };
        }

        /// <summary>
        /// Same mapping as the template conversion: null means the user is set, and Support, User
        /// and AutoAssignSupervisor become UserToSet, UserToSetOnCreateTicket and
        /// AutoAssignSupervisor.
        /// </summary>
        public static ApprovalTemplatePositionDtoMode ToRest(this PositionEmptyUserTypeEnum? e)
        {
            if (e == null)
                return ApprovalTemplatePositionDtoMode.UserIsSet;

            switch (e.Value)
            {
                case PositionEmptyUserTypeEnum.Support:
                    return ApprovalTemplatePositionDtoMode.UserToSet;

                case PositionEmptyUserTypeEnum.User:
                    return ApprovalTemplatePositionDtoMode.UserToSetOnCreateTicket;

                case PositionEmptyUserTypeEnum.AutoAssignSupervisor:
                    return ApprovalTemplatePositionDtoMode.AutoAssignSupervisor;

                // Undefined values throw ArgumentOutOfRangeException.
                default:
                    throw new ArgumentOutOfRangeException(nameof(e), e, null);
            }
        }
    }
}
