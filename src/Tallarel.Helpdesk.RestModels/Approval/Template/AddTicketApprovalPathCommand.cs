/*
 * Defines the request shapes for approval template positions, one subclass per mode, and extension
 * methods that turn a position into what the domain takes: an optional user ID and an optional
 * empty-user type. Each subclass passes its fixed mode to the base constructor, so a position's
 * Mode always matches its class. The two ToEntityEnum overloads switch on Mode, while ToUserId
 * tests the runtime type instead.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.HelpDesk.Domain.Command.Tickets.Approval;
using Tallarel.HelpDesk.Domain.Command.Tickets.Approval.Template;
using Newtonsoft.Json;
using NJsonSchema.Converters;

// ReSharper disable InconsistentNaming

namespace Tallarel.Helpdesk.RestModels.Approval.Template
{
    /// <summary>
    /// The same "mode" discriminator as the DTOs picks the command subclass when a request is read.
    /// </summary>
    [JsonInheritanceConverter(typeof(ApprovalTemplateCommandPositionBase), "mode")]
    [JsonInheritance(nameof(ApprovalTemplatePositionDtoMode.UserIsSet),
        typeof(ApprovalTemplateCommandPositionUserIsSet))]
    [JsonInheritance(nameof(ApprovalTemplatePositionDtoMode.UserToSet),
        typeof(ApprovalTemplateCommandPositionUserToSet))]
    [JsonInheritance(nameof(ApprovalTemplatePositionDtoMode.UserToSetOnCreateTicket),
        typeof(ApprovalTemplateCommandPositionUserToSetOnCreateTicket))]
    [JsonInheritance(nameof(ApprovalTemplatePositionDtoMode.AutoAssignSupervisor),
        typeof(ApprovalTemplateCommandPositionAutoAssignSupervisor))]
    public abstract class ApprovalTemplateCommandPositionBase
    {
        /// <summary>
        /// Protected so only subclasses call it; Mode has no setter, so this is the only place its
        /// value is assigned.
        /// </summary>
        protected ApprovalTemplateCommandPositionBase(ApprovalTemplatePositionDtoMode mode)
        {
            Mode = mode;
        }

        [Required]
        public ApprovalTemplatePositionDtoMode Mode { get; }

        /// <summary>
        /// Optional free text with no Required attribute; none of the mappings below read it.
        /// </summary>
        public string Hint { get; set; }
    }

    public class ApprovalTemplateCommandPositionUserIsSet : ApprovalTemplateCommandPositionBase
    {
        public ApprovalTemplateCommandPositionUserIsSet() : base(ApprovalTemplatePositionDtoMode.UserIsSet)
        {
        }

        /// <summary>
        ///     Approver user ID
        /// </summary>
        [Required]
        public int Value { get; set; }
    }

    public class ApprovalTemplateCommandPositionUserToSet : ApprovalTemplateCommandPositionBase
    {
        /// <summary>
        /// Carries no user of its own, so ToUserId gives null for it and ToEntityEnum gives
        /// Support.
        /// </summary>
        public ApprovalTemplateCommandPositionUserToSet() : base(ApprovalTemplatePositionDtoMode.UserToSet)
        {
        }
    }

    public class ApprovalTemplateCommandPositionUserToSetOnCreateTicket : ApprovalTemplateCommandPositionBase
    {
        /// <summary>
        /// Like UserToSet it holds no user; ToUserId gives null and ToEntityEnum maps it to User.
        /// </summary>
        public ApprovalTemplateCommandPositionUserToSetOnCreateTicket() : base(ApprovalTemplatePositionDtoMode
            .UserToSetOnCreateTicket)
        {
        }
    }

    public class ApprovalTemplateCommandPositionAutoAssignSupervisor : ApprovalTemplateCommandPositionBase
    {
        public ApprovalTemplateCommandPositionAutoAssignSupervisor() : base(ApprovalTemplatePositionDtoMode
            .AutoAssignSupervisor)
        {
        }

        /// <summary>
        /// The user that ToUserId returns for this mode, alongside the AutoAssignSupervisor type
        /// from ToEntityEnum.
        /// </summary>
        [Required]
        public int FallbackUserId { get; set; }
    }

    public static class AddApprovalTemplateCommandExtensions
    {
        /// <summary>
        /// Only UserIsSet and AutoAssignSupervisor carry a user; both other modes give null. For
        /// example, an AutoAssignSupervisor position with FallbackUserId 7 gives 7.
        /// </summary>
        public static int? ToUserId(this ApprovalTemplateCommandPositionBase request)
        {
            // Each as-cast yields null for any other class, so the ?? chain falls through to the
            // next cast; a UserIsSet with Value 0 still gives 0, not null, because only a null
            // result moves on. A UserToSet position fails both casts and gives null.
            return (request as ApprovalTemplateCommandPositionUserIsSet)?.Value ??
                   (request as ApprovalTemplateCommandPositionAutoAssignSupervisor)?.FallbackUserId;
        }

        /// <summary>
        /// Reverse of the DTO mapping: UserIsSet becomes null, and the other modes map one to one.
        /// </summary>
        public static PositionEmptyUserTypeEnum? ToEntityEnum(this ApprovalTemplateCommandPositionBase request)
        {
            // Switches on Mode rather than the runtime type; since each subclass fixes its own
            // Mode, both lead to the same case.
            switch (request.Mode)
            {
                case ApprovalTemplatePositionDtoMode.UserToSet:
                    return PositionEmptyUserTypeEnum.Support;

                case ApprovalTemplatePositionDtoMode.UserToSetOnCreateTicket:
                    return PositionEmptyUserTypeEnum.User;

                case ApprovalTemplatePositionDtoMode.AutoAssignSupervisor:
                    return PositionEmptyUserTypeEnum.AutoAssignSupervisor;

                case ApprovalTemplatePositionDtoMode.UserIsSet:
                    return null;

                default:
                    // Reached only for a Mode outside the four named values, such as an undefined
                    // number cast to the enum.
                    throw new ArgumentOutOfRangeException();
            }
        }
        
        /// <summary>
        /// Same mapping for path positions; both overloads must change together when a mode is
        /// added.
        /// </summary>
        public static PositionEmptyUserTypeEnum? ToEntityEnum(this AddTicketApprovalPathCommandPosition request)
        {
            switch (request.Mode)
            {
                case ApprovalTemplatePositionDtoMode.UserToSet:
                    return PositionEmptyUserTypeEnum.Support;

                case ApprovalTemplatePositionDtoMode.UserToSetOnCreateTicket:
                    return PositionEmptyUserTypeEnum.User;

                case ApprovalTemplatePositionDtoMode.AutoAssignSupervisor:
                    return PositionEmptyUserTypeEnum.AutoAssignSupervisor;

                case ApprovalTemplatePositionDtoMode.UserIsSet:
                    return null;

                default:
                    // Same guard as the first overload, thrown for any Mode value that has no case
                    // above.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
