using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.Approvals;

namespace Tallarel.Helpdesk.RestModels.Approval.Template
{
    public class AddApprovalTemplateCommand : ICommand
    {
        /// <summary>
        /// 0 - None - no approvers should be set. They will be assigned randomly from memberes of approvers user group. User property is ignored, should be null.
        /// 1 - ChaoticList - any approver should fill any seat on creation or during approval process.
        /// 2 - OrderedList - ordering is important. Seats must be filled in the given order, one after another.
        /// </summary>
        [Required]
        public ApprovalPathTypeEnum Type { get; set; }

        /// <summary>
        /// Enforces at least one character and at least one position. Categories is optional and
        /// may be null.
        /// </summary>
        [Required, MinLength(1)]
        public string Name { get; set; }

        [Required, MinLength(1)]
        public ApprovalTemplateCommandPositionBase[] Positions { get; set; }
        
        public Guid[] Categories { get; set; }
    }
}
