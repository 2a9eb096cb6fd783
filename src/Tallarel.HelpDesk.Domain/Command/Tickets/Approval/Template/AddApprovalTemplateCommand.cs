/*
 * Input for creating an approval template: a name, a path type, positions and optional category
 * ids. Each position has a mode, an optional numeric value and an optional hint.
 * UpdateApprovalTemplateCommand inherits all of these fields.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Tallarel.Core.Domain;
using Tallarel.HelpDesk.Domain.Model.Tickets.Approval.Rest;
using Tallarel.Helpdesk.DomainModel.Approvals;

namespace Tallarel.HelpDesk.Domain.Command.Tickets.Approval.Template
{
    public class AddApprovalTemplateCommand:ICommand
    {
        [Required(AllowEmptyStrings = false)]
        public string Name { get; set; }
        
        [Required(AllowEmptyStrings = false)]
        public ApprovalTemplateCommandPosition[] Positions { get; set; }
        
        /// <summary>
        /// Required never fails on a non-nullable enum, because it always holds a value;
        /// AllowEmptyStrings only affects strings.
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        public ApprovalPathTypeEnum Type { get; set; }
        public Guid[]? CategoriesIds { get; set; }
    }

    public class ApprovalTemplateCommandPosition
    {
        [Required(AllowEmptyStrings = false)]
        public ApprovalTemplatePositionDtoMode Mode { get; set; }
        
        public int? Value { get; set; }

        public string? Hint { get; set; }
    }
}
