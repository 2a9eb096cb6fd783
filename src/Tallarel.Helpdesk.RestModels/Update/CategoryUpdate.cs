/*
 * Update for one category. The approval template, custom field form, folder, label, name and
 * description use PropertyUpdater, and the ids among them are nullable Guids. The ticket and
 * article visibility flags are plain nullable bools with plain arrays of group ids. Id is
 * JsonIgnored.
 */
using Tallarel.Vision.Web.PropertyUpdater;
using Newtonsoft.Json;
using System;

namespace Tallarel.Helpdesk.RestModels.Update
{
    public class CategoryUpdate
    {
        [JsonIgnore]
        public string Id { get; set; }

        public PropertyUpdater<Guid?> ApprovalTemplateId { get; set; }

        public PropertyUpdater<Guid?> CustomFieldFormId { get; set; }

        public PropertyUpdater<Guid?> FolderId { get; set; }

        public PropertyUpdater<string> LabelId { get; set; }

        public PropertyUpdater<string> Name { get; set; }
        public PropertyUpdater<string> Description { get; set; }

        public bool? RestrictedVisibilityForTickets { get; set; }

        public int[] TicketCategoryVisibleForGroupIds { get; set; }

        public bool? RestrictedVisibilityForArticles { get; set; }

        public int[] ArticleCategoryVisibleForGroupIds { get; set; }
    }
}
