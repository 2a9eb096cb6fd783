/*
 * Presents a custom field form without its categories and filters the fields by the caller's role.
 * When the origin context reports the agent or admin roles, every item is shown. Anyone else sees
 * only items with no custom field or with a public one. In both branches, items are sorted by
 * Order and rendered by the injected item presenter. The display flags are copied, with
 * ShowDescription set to the inverse of DescriptionHidden.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;
using Tallarel.Helpdesk.DomainModel.CustomFields;
using Tallarel.Helpdesk.RestModels.Resources.CustomFieldForms;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CustomFieldForms
{
    public class CustomFieldFormWithOutCategoriesPresenter : IPresenter<DomainModel.CustomFieldForms.CustomFieldForm, CustomFieldFormModelWithoutCategories>
    {
        private readonly IPresenter<CustomFieldFormItem, CustomFieldFormItemBaseGetModel> _itemPresenter;
        private readonly IOriginContext _originContext;

        public CustomFieldFormWithOutCategoriesPresenter(
            IPresenter<CustomFieldFormItem, CustomFieldFormItemBaseGetModel> itemPresenter, IOriginContext originContext)
        {
            _itemPresenter = itemPresenter;
            _originContext = originContext;
        }

        public CustomFieldFormModelWithoutCategories Present(DomainModel.CustomFieldForms.CustomFieldForm presentable)
        {
            if (presentable == null)
            {
                return null;
            }

            // HasRole is given both staff roles. When it reports true, the unfiltered item list is
            // returned.
            if (_originContext.HasRole(UserRoleHd.Agent, UserRoleHd.Admin))
            {
                // A null Items collection becomes an empty list, so Fields is an empty array
                // rather than null.
                return new CustomFieldFormModelWithoutCategories
                {
                    Fields = (presentable.Items ?? new List<CustomFieldFormItem>()).OrderBy(x => x.Order).Select(x => _itemPresenter.Present(x)).ToArray(),
                    Id = presentable.Id,
                    Name = presentable.Name,
                    ShowDescription = !presentable.DescriptionHidden,
                    ShowRelatedAssets = presentable.ShowRelatedAssets,
                    RelatedAssetsOnNewTicketForm = presentable.RelatedAssetsOnNewTicketForm
                };
            }

            // Items with a null CustomField pass this filter along with public ones, and any other
            // visibility is dropped. For example, items with Order 1 (public), 2 (another
            // visibility) and 3 (no field) yield fields for 1 and 3 in that order.
            return new CustomFieldFormModelWithoutCategories
            {
                Fields = (presentable.Items ?? new List<CustomFieldFormItem>())
                    .Where(x =>
                        x.CustomField == null ||
                        x.CustomField.Visibility == CustomFieldVisibility.Public)
                    .OrderBy(x => x.Order).Select(x => _itemPresenter.Present(x)).ToArray(),
                Id = presentable.Id,
                Name = presentable.Name,
                ShowDescription = !presentable.DescriptionHidden,
                ShowRelatedAssets = presentable.ShowRelatedAssets,
                RelatedAssetsOnNewTicketForm = presentable.RelatedAssetsOnNewTicketForm
            };
        }
    }
}
