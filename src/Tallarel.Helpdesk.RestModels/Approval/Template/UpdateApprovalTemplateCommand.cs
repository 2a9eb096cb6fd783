/*
 * Reuses every add-template field plus an Id that JSON bodies cannot set.
 */
using System;
using Newtonsoft.Json;

namespace Tallarel.Helpdesk.RestModels.Approval.Template
{
    public class UpdateApprovalTemplateCommand : AddApprovalTemplateCommand
    {
        [JsonIgnore]
        public Guid Id { get; set; }
    }
}
