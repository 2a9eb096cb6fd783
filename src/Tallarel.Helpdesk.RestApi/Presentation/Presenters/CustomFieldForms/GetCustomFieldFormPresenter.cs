/*
 * Builds the REST model for a custom field form, with its author, sorted fields, active category
 * ids and last update time. The origin context's role check chooses between two branches. Staff
 * roles get every item. Other callers get only items with no custom field or a public one. Apart
 * from that filter, both branches fill the same properties, including the creator presented
 * through the injected user presenter. ShowDescription is inverted from DescriptionHidden.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;
using Tallarel.Helpdesk.DomainModel.CustomFields;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.RestModels.Resources.CustomFieldForms;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CustomFieldForms
{
    public class GetCustomFieldFormPresenter : IPresenter<DomainModel.CustomFieldForms.CustomFieldForm, CustomFieldFormGetModel>
    {
        private readonly IPresenter<User, Tallarel.HelpDesk.Domain.Model.Users.Rest.User> _userPresenter;
        private readonly IPresenter<CustomFieldFormItem, CustomFieldFormItemBaseGetModel> _itemPresenter;
        private readonly IOriginContext _originContext;

        public GetCustomFieldFormPresenter(
            IPresenter<User, Tallarel.HelpDesk.Domain.Model.Users.Rest.User> userPresenter,
            IPresenter<CustomFieldFormItem, CustomFieldFormItemBaseGetModel> itemPresenter, IOriginContext originContext)
        {
            _userPresenter = userPresenter;
            _itemPresenter = itemPresenter;
            _originContext = originContext;
        }

        /// <summary>
        /// Returns null for a null form. Otherwise it returns a new model whose field list depends
        /// on the caller's role.
        /// </summary>
        public CustomFieldFormGetModel Present(DomainModel.CustomFieldForms.CustomFieldForm presentable)
        {
            if (presentable == null)
            {
                return null;
            }

            // The author and category ids are shown in both branches. Only the field list differs
            // by role.
            if (_originContext.HasRole(UserRoleHd.Agent, UserRoleHd.Admin))
            {
                // Items fall back to an empty list when null, but Categories has no such fallback
                // and must not be null. Deleted categories are excluded, and only the ids of the
                // rest are returned.
                return new CustomFieldFormGetModel
                {
                    Author = _userPresenter.Present(presentable.Creator),
                    Id = presentable.Id,
                    CustomFields = (presentable.Items ?? new List<CustomFieldFormItem>()).OrderBy(x => x.Order)
                        .Select(x => _itemPresenter.Present(x)).ToArray(),
                    Name = presentable.Name,
                    ShowDescription = !presentable.DescriptionHidden,
                    ShowRelatedAssets = presentable.ShowRelatedAssets,
                    RelatedAssetsOnNewTicketForm = presentable.RelatedAssetsOnNewTicketForm,
                    CategoriesIds = presentable.Categories.Where(x => !x.Deleted).Select(x => x.Id).ToList(),
                    LastUpdate = presentable.LastUpdate
                };
            }

            // Non-staff path. The visibility filter runs before sorting, so hidden items never
            // reach the item presenter. Items without a CustomField are kept. Example: items with
            // Order 3 (public) and 1 (non-public) give a single field for 3.
            return new CustomFieldFormGetModel
            {
                Author = _userPresenter.Present(presentable.Creator),
                Id = presentable.Id,
                CustomFields = (presentable.Items ?? new List<CustomFieldFormItem>())
                    .Where(x =>
                        x.CustomField == null || x.CustomField.Visibility == CustomFieldVisibility.Public)
                    .OrderBy(x => x.Order).Select(x => _itemPresenter.Present(x)).ToArray(),
                Name = presentable.Name,
                ShowDescription = !presentable.DescriptionHidden,
                ShowRelatedAssets = presentable.ShowRelatedAssets,
                RelatedAssetsOnNewTicketForm = presentable.RelatedAssetsOnNewTicketForm,
                CategoriesIds = presentable.Categories.Where(x => !x.Deleted).Select(x => x.Id).ToList(),
                LastUpdate = presentable.LastUpdate
            };
        }
    }
}
