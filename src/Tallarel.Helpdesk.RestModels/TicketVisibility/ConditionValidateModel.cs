/*
 * Validation input naming a required category Guid and an optional requester id. The attribute
 * registers GenericFromJsonConverter as the TypeConverter for this type.
 */
using Tallarel.Core.Domain.Helper;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.TicketVisibility
{
    [TypeConverter(typeof(GenericFromJsonConverter<ConditionValidateModel>))]
    public class ConditionValidateModel
    {
        [Required]
        public Guid CategoryId { get; set; }

        public int? RequesterId { get; set; }
    }
}
