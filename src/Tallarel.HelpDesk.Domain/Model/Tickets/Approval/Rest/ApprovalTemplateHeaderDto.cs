/*
 * Maps ApprovalTemplate entities to REST DTOs and converts position modes in both directions.
 * ToRest<T> fills the header fields, and ToRestWithPositions builds on it by handing over a DTO
 * that already holds its positions. Positions are sorted by Order before mapping. The two enum
 * converters form a round trip: ToEntity(ToRest(x)) gives back x for null and for each of the
 * three handled entity values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Tallarel.Core.Domain.Mapping;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.HelpDesk.Domain.Command.Tickets.Approval.Template;
using Tallarel.HelpDesk.Domain.Model.Categories.Rest;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;

namespace Tallarel.HelpDesk.Domain.Model.Tickets.Approval.Rest
{
    /// <summary>
    /// Template summary without positions, used as the item type of the paged list query.
    /// </summary>
    public class ApprovalTemplateHeaderDto
    {
        [Required(AllowEmptyStrings = false)]
        public Guid Id { get; set; }

        [Required(AllowEmptyStrings = false)]
        public String Name { get; set; }

        [Required(AllowEmptyStrings = false)]
        public ApprovalPathTypeEnum Type { get; set; }

        [Required(AllowEmptyStrings = false)]
        public SimpleCategoryDto[] Categories { get; set; }

        [Required(AllowEmptyStrings = false)]
        public User Creator { get; set; }

        [Required(AllowEmptyStrings = false)]
        public DateTime LastUpdate { get; set; }

    }
    /// <summary>
    /// Full template, returned by the single-template query.
    /// </summary>
    public class ApprovalTemplateDto : ApprovalTemplateHeaderDto
    {
        [Required(AllowEmptyStrings = false)]
        public ApprovalTemplatePositionDto[] Positions { get; set; }
    }
    public class ApprovalTemplatePositionDto
    {
        [Required(AllowEmptyStrings = false)]
        public ApprovalTemplatePositionDtoMode Mode { get; set; }
        public User Value { get; set; }
        public string Hint { get; set; }
    }

    public static class ApprovalTemplateHeaderDtoExtensions
    {
        /// <summary>
        /// Copies the header fields into rest, or into a new T when rest is null, so a subclass
        /// instance with extra fields already set keeps those fields.
        /// </summary>
        public static T? ToRest<T>(this ApprovalTemplate item, T? rest = null) where T : ApprovalTemplateHeaderDto,new()
        {
            rest = rest ?? new T();

            rest.Id = item.Id;
            rest.Name = item.Name;
            rest.Type = item.ApprovalPathType;
            // The ! operators only silence nullable warnings and perform no check at runtime.
            rest.Categories = item.Categories!.ToRest();
            rest.Creator = item.Creator!.ToRest();
            rest.LastUpdate = item.LastUpdate;

            return rest;
        }

        /// <summary>
        /// Returns null for a null template; otherwise positions are mapped first and ToRest adds
        /// the header fields.
        /// </summary>
        public static ApprovalTemplateDto? ToRestWithPositions(this ApprovalTemplate item)
        {
            if (item == null)
                return null;

            return item.ToRest(new ApprovalTemplateDto()
            {
                Positions = item.Positions.ToRest()
            });
        }

        /// <summary>
        /// The order argument is accepted so this overload fits Select's index form.
        /// </summary>
        public static ApprovalTemplatePositionDto ToRest(this ApprovalTemplatePosition e,int order)
        {
            return new ApprovalTemplatePositionDto()
            {
                Mode = ((ApprovalTemplatePositionBase)e).EmptyUserType.ToRest(),
                Value =  e?.User.ToRest(),
                Hint = e.Hint
            };
        }

        /// <summary>
        /// A null collection gives an empty array. Otherwise positions are sorted ascending by
        /// Order, and Select supplies a 0-based index: stored orders 5, 2, 9 are mapped in the
        /// sequence 2, 5, 9 with indexes 0, 1, 2.
        /// </summary>
        public static ApprovalTemplatePositionDto[] ToRest(this ICollection<ApprovalTemplatePosition> c)
        {
            if (c != null)
                return c.OrderBy(p=>p.Order).Select((i,o) => i.ToRest(o)).ToArray();

            return new ApprovalTemplatePositionDto[0];
        }
        
        /// <summary>
        /// A null entity value means a user is already fixed on the position, so it maps to
        /// UserIsSet. Each non-null value maps to a mode that asks for a user or assigns one.
        /// </summary>
        public static ApprovalTemplatePositionDtoMode ToRest(this PositionEmptyUserTypeEnum? e)
        {
            if (e != null)
                switch (e.Value)
                {
                    case PositionEmptyUserTypeEnum.User:
                        return ApprovalTemplatePositionDtoMode.UserToSetOnCreateTicket;
                    case PositionEmptyUserTypeEnum.Support:
                        return ApprovalTemplatePositionDtoMode.UserToSet;
                    case PositionEmptyUserTypeEnum.AutoAssignSupervisor:
                        return ApprovalTemplatePositionDtoMode.AutoAssignSupervisor;
                    default:
                        // Thrown for any enum value not listed above, including undefined numeric
                        // values.
                        throw new ArgumentOutOfRangeException();
                }
            else
                return ApprovalTemplatePositionDtoMode.UserIsSet;
        }

        /// <summary>
        /// Inverse of the converter above: UserIsSet becomes null and each other mode becomes its
        /// entity value.
        /// </summary>
        public static PositionEmptyUserTypeEnum? ToEntity(this ApprovalTemplatePositionDtoMode e)
        {
            switch (e)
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
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
