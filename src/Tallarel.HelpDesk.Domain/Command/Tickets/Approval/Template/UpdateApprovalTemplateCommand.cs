/*
 * Update input that reuses every field of AddApprovalTemplateCommand and adds the id of the
 * template to change.
 */
using Tallarel.HelpDesk.Domain.Model.Tickets.Approval;
using Tallarel.HelpDesk.Domain.Model.Tickets.Approval.Rest;
using Tallarel.Core.Domain;
using System;
using System.ComponentModel.DataAnnotations;
using Tallarel.HelpDesk.Domain.Model.Categories;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Newtonsoft.Json;

namespace Tallarel.HelpDesk.Domain.Command.Tickets.Approval.Template
{
    public class UpdateApprovalTemplateCommand : AddApprovalTemplateCommand
    {
        /// <summary>
        /// Newtonsoft.Json skips this property, so an id in the JSON body is never read; code must
        /// assign it after deserialization.
        /// </summary>
        [JsonIgnoreAttribute]
        public Guid Id { get; set; }
    }



}
