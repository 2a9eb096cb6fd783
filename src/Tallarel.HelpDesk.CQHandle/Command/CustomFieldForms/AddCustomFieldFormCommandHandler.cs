/*
 * Builds a new custom field form from an AddCustomFieldFormCommand and registers it with the form
 * repository. RunCommand first runs the static Validate on the incoming model, then creates the
 * form entity and appends one item per entry in the model's CustomFields, in list order. Each
 * field entry loads its custom field through the field repository, while information entries are
 * built from their own name and content. Categories are loaded by id and attached last. Any
 * exception thrown along the way stops the handler before the entity reaches the repository's Add
 * call.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.Core.Domain;
using Tallarel.HelpDesk.Domain;
using Tallarel.Helpdesk.CustomFieldForm.Commands;
using Tallarel.Helpdesk.CustomFieldForm.Repository;
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.DomainModel.CustomFields;
using Tallarel.Helpdesk.RestModels.Resources.CustomFieldForms;
using Tallarel.nVision.Web.DateAndTime;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.HelpDesk.CQHandle.Command.CustomFieldForms
{
    public sealed class AddCustomFieldFormCommandHandler : BaseHandler<AddCustomFieldFormCommand>
    {
        private readonly IOriginContext _origin;
        private readonly IDateTimeProvider _dateTimeProvider;
        private readonly ICustomFieldRepository _customFieldRepository;
        private readonly ICustomFieldFormRepository _customFieldFormRepository;
        private readonly ICategoryRepository _categoryRepository;

        public AddCustomFieldFormCommandHandler(
            IOriginContext origin,
            IDateTimeProvider dateTimeProvider,
            ICustomFieldRepository customFieldRepository,
            ICustomFieldFormRepository customFieldFormRepository,
            ICategoryRepository categoryRepository)
        {
            _origin = origin;
            _dateTimeProvider = dateTimeProvider;
            _customFieldRepository = customFieldRepository;
            _customFieldFormRepository = customFieldFormRepository;
            _categoryRepository = categoryRepository;
        }

        protected override async Task<bool> RunCommand(AddCustomFieldFormCommand cmd)
        {
            // Validate receives null when cmd is null, so cmd.Model is only dereferenced further
            // down after the model checks have run.
            Validate(cmd?.Model);

            // The form stores the inverse of the model flag: ShowDescription true gives
            // descriptionHidden false. Creator and timestamp come from the injected origin context
            // and clock, not from the model.
            var entity = CustomFieldForm.Create(
                cmd.Model.Name,
                descriptionHidden: !cmd.Model.ShowDescription,
                creator: _origin.Origin.User,
                now: _dateTimeProvider.UtcNow(),
                showRelatedAssets: cmd.Model.ShowRelatedAssets,
                mode: cmd.Model.RelatedAssetsOnNewTicketForm
            );

            // Each item's order is the item count before it is added, so three entries get orders
            // 0, 1 and 2 in list order. An entry that is neither Information nor a field-item
            // model fails the cast below.
            foreach (var item in cmd.Model.CustomFields)
            {
                if (item.Type == CustomFieldFormItemTypeEnum.Information)
                {
                    entity.Items.Add(CreateItem(entity, entity.Items.Count, (CustomFieldFormInformationItemUpdateModel)item));
                    continue;
                }
                entity.Items.Add(await CreateItem(entity, entity.Items.Count, (CustomFieldFormFieldItemBaseUpdateModel)item));
            }

            // Categories are attached after all items, so an unknown item field or an invalid
            // required flag fails before any category lookup happens.
            foreach (var catId in cmd.Model.CategoriesIds)
            {
                entity.Categories.Add(await _categoryRepository.GetAsync(catId));
            }

            _customFieldFormRepository.Add(entity);

            return true;
        }

        /// <summary>
        /// A name of exactly 100 characters passes, and 101 throws. Information items are left out
        /// of the duplicate check, which only compares CustomFieldId values across field entries.
        /// </summary>
        public static void Validate(CustomFieldFormUpdateModel model)
        {
            Require.NotEmpty(model, () => new ArgumentNullException<CustomFieldForm>("Model must not be empty"));

            Require.NotEmpty(model.Name, () => new ArgumentNullException<CustomFieldForm>("Name is empty"));
            if (model.Name.Length > 100)
            {
                throw new ArgumentException<CustomFieldForm>("Name length is too long (max 100 chars)");
            }

            if (model.CategoriesIds != null
                && model.CategoriesIds.Count != model.CategoriesIds.Distinct().Count())
            {
                throw new ArgumentException<CustomFieldForm>("CategoriesIds contains duplicates");
            }

            if (model.CustomFields != null)
            {
                // Field ids [5, 7, 5] give 3 entries but 2 distinct ids, so the check throws.
                if (model.CustomFields.OfType<CustomFieldFormFieldItemBaseUpdateModel>().Count()
                    != model.CustomFields.OfType<CustomFieldFormFieldItemBaseUpdateModel>().Select(x=> x.CustomFieldId).Distinct().Count())
                {
                    throw new ArgumentException<CustomFieldForm>("CustomFields contains duplicate field identifiers");
                }
            }
        }

        private async Task<CustomFieldFormItem> CreateItem(CustomFieldForm customFieldForm,
            int order, CustomFieldFormFieldItemBaseUpdateModel model)
        {
            var customField = await _customFieldRepository.GetAsync(model.CustomFieldId);

            // A field with Internal visibility may still be placed on the form, but only when it
            // is not marked required.
            if (customField.Visibility == CustomFieldVisibility.Internal && model.Required)
            {
                throw new ArgumentException<CustomFieldFormItem>("Internal Field cannot be set as required");
            }

            return new CustomFieldFormItem(customFieldForm, order, customField, model.Required);
        }

        private CustomFieldFormItem CreateItem(CustomFieldForm customFieldForm,
            int order, CustomFieldFormInformationItemUpdateModel model)
        {
            return new CustomFieldFormItem(customFieldForm, order, model.Name, model.Content);
        }
    }
}
