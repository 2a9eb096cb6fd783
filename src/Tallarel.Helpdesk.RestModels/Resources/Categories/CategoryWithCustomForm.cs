/*
 * Category shape extended with an optional approval template and an optional custom field form;
 * either may be null.
 */
using Tallarel.Helpdesk.RestModels.Approval;
using Tallarel.Helpdesk.RestModels.Resources.CustomFieldForms;

namespace Tallarel.Helpdesk.RestModels.Resources.Categories
{
    public class CategoryWithCustomForm : Category
    {
        public ApprovalTemplateDto ApprovalTemplate { get; set; }
		public CustomFieldFormModelWithoutCategories CustomFieldForm { get; set; }
    }
}
