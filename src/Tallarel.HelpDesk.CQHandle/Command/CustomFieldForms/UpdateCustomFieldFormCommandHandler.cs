/*
 * Applies an edit to a custom field form: its name, display flags, linked categories and ordered
 * list of items. RunCommand validates the model with the add handler's static Validate, loads the
 * form and calls the main Update. Update compares each value with the stored one and changes the
 * entity in place. Items are matched to the submitted list by position; when the stored Order
 * values are not a gap-free 0,1,2 sequence, every item is deleted and rebuilt. The form is stamped
 * and saved only when something changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.CustomFieldForm.Commands;
using Tallarel.Helpdesk.CustomFieldForm.Repository;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;
using Tallarel.Helpdesk.DomainModel.CustomFields;
using Tallarel.Helpdesk.RestModels.Resources.CustomFieldForms;
using Tallarel.nVision.Web.DateAndTime;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.Helpdesk.Categories;
using ArgumentException = Tallarel.nVision.Web.Exceptions.ArgumentExceptions;

namespace Tallarel.HelpDesk.CQHandle.Command.CustomFieldForms
{
    public sealed class UpdateCustomFieldFormCommandHandler
        : BaseHandler<UpdateCustomFieldFormCommand>
    {
        readonly Tallarel.HelpDesk.Domain.IOriginContext _origin;
        readonly Tallarel.nVision.Web.DateAndTime.IDateTimeProvider _dateTimeProvider;
        /// <summary>
        /// Loads the custom fields that field items point to, so their visibility can be checked.
        /// </summary>
        readonly Tallarel.Helpdesk.CustomFieldForm.Repository.ICustomFieldRepository _customFieldRepository;
        /// <summary>
        /// Loads and saves the form, and also deletes items, which are removed through this
        /// repository as well as from the form's collection.
        /// </summary>
        readonly Tallarel.Helpdesk.CustomFieldForm.Repository.ICustomFieldFormRepository _customFieldFormRepository;
        /// <summary>
        /// Turns each category id into an entity when the form's category set changes.
        /// </summary>
        readonly ICategoryRepository _categoryRepository;

        public UpdateCustomFieldFormCommandHandler(
            Tallarel.HelpDesk.Domain.IOriginContext origin,
            Tallarel.nVision.Web.DateAndTime.IDateTimeProvider dateTimeProvider,
            Tallarel.Helpdesk.CustomFieldForm.Repository.ICustomFieldRepository customFieldRepository,
            Tallarel.Helpdesk.CustomFieldForm.Repository.ICustomFieldFormRepository customFieldFormRepository,
            ICategoryRepository categoryRepository)
        {
            _origin = origin;
            _dateTimeProvider = dateTimeProvider;
            _customFieldRepository = customFieldRepository;
            _customFieldFormRepository = customFieldFormRepository;
            _categoryRepository = categoryRepository;
        }

        protected override async Task<bool> RunCommand(Tallarel.Helpdesk.CustomFieldForm.Commands.UpdateCustomFieldFormCommand cmd)
        {
            // Validation comes before the form is loaded, so a rejected model causes no repository
            // reads.
            AddCustomFieldFormCommandHandler.Validate(cmd.Model);

            var entity = await this._customFieldFormRepository.GetAsync(cmd.Id);
            var updated = await Update(cmd.Model, entity);
            if (updated)
            {
                // Skipped when Update reports no difference, which leaves the stored edit time and
                // user unchanged.
                entity.Update(this._dateTimeProvider.UtcNow(), this._origin.Origin.User);
                this._customFieldFormRepository.Update(entity);
            }

            return updated;
        }

        private async Task<bool> Update(
            CustomFieldFormUpdateModel model,
            Tallarel.Helpdesk.DomainModel.CustomFieldForms.CustomFieldForm entity)
        {

            var updated = false;
            
            if (model.Name != entity.Name) 
            { 
                entity.Name = model.Name;
                updated = true;
            }

            // The model says whether to show the description, while the entity stores whether it
            // is hidden, so the value is inverted before comparing: ShowDescription true means
            // DescriptionHidden false.
            var descriptionHidden = !model.ShowDescription;
            if (descriptionHidden != entity.DescriptionHidden)
            {
                entity.DescriptionHidden = descriptionHidden;
                updated = true;
            }

            var showRelatedAssets = model.ShowRelatedAssets;
            if (showRelatedAssets != entity.ShowRelatedAssets)
            {
                entity.ShowRelatedAssets = showRelatedAssets;
                updated = true;
            }
            
            var relatedAssetsOnTicketForm = model.RelatedAssetsOnNewTicketForm;
            if (relatedAssetsOnTicketForm != entity.RelatedAssetsOnNewTicketForm)
            {
                entity.RelatedAssetsOnNewTicketForm = relatedAssetsOnTicketForm;
                updated = true;
            }

            // Ids are sorted on both sides, so order doesn't matter: stored [3,1] and submitted
            // [1,3] count as equal. Duplicates do matter, since [1,1] differs from [1].
            var entityCategoryIds = entity.Categories.Select(x => x.Id).OrderBy(x => x).ToList();
            // A null CategoriesIds leaves the categories untouched, while an empty list clears
            // them.
            if (model.CategoriesIds != null)
            {
                var modelCategoryIds = model.CategoriesIds.OrderBy(x => x).ToList();
                if (!entityCategoryIds.SequenceEqual(modelCategoryIds))
                {
                    entity.Categories.Clear();
                    foreach (var id in model.CategoriesIds)
                    {
                        // Categories are loaded one at a time in submitted order, after the
                        // collection has already been cleared.
                        entity.Categories.Add(await this._categoryRepository.GetAsync(id));
                    }

                    updated = true;
                }
            }
            
            // A null CustomFields is treated as an empty list, which deletes every stored item
            // below.
            var items = model.CustomFields?.ToArray() ?? Array.Empty<CustomFieldFormItemBaseUpdateModel>();
            var idx = 0;
            var refreshItems = false;
            if (entity.Items != null)
            {
                // Stored items are walked in Order over an array copy, so removing an item from
                // entity.Items inside the loop is allowed. Matching is by position: the n-th
                // stored item is updated from the n-th submitted one.
                foreach (var item in entity.Items.ToArray().OrderBy(p => p.Order))
                {
                    // Any gap or duplicate in Order switches to a full rebuild; with stored orders
                    // 0,2, idx 1 meets Order 2. Edits already applied to earlier items are then
                    // replaced by the rebuild.
                    if (idx != item.Order)
                    {
                        refreshItems = true;
                        break;
                    }

                    // Stored items beyond the submitted count are deleted: with orders 0,1,2 and
                    // two submitted items, the item with Order 2 is removed.
                    if (idx >= items.Length)
                    {
                        this._customFieldFormRepository.Delete(item);
                        entity.Items.Remove(item);
                        updated = true;
                    }
                    else if (items[idx].Type == CustomFieldFormItemTypeEnum.Information)
                    {
                        // The submitted Type chooses the overload, not the stored item's kind, so
                        // an information model at a position held by a field item is applied
                        // through UpdateInformation.
                        if (Update((CustomFieldFormInformationItemUpdateModel)items[idx], item))
                            updated = true;
                    }
                    else
                    {
                        if (await Update((CustomFieldFormFieldItemBaseUpdateModel)items[idx], item))
                            updated = true;
                    }

                    idx++;
                }
            }
            else
            {
                // A form with no item collection always goes through the rebuild path.
                refreshItems = true;
            }

            // Rebuild: every stored item is deleted through the repository and the collection is
            // emptied or created. All submitted items are then added with orders 0..n-1 taken from
            // the growing Count.
            if (refreshItems)
            {
                if (entity.Items != null )
                {
                    foreach (var item in entity.Items.ToArray())
                    {
                        this._customFieldFormRepository.Delete(item);
                    }

                    entity.Items.Clear();
                }
                else
                {
                    entity.Items = new List<CustomFieldFormItem>();
                }
                
                foreach (var item in items)
                {
                    if (item.Type == CustomFieldFormItemTypeEnum.Information)
                        entity.Items.Add(CreateItem(entity, entity.Items.Count, (CustomFieldFormInformationItemUpdateModel)item));
                    else
                        entity.Items.Add(await CreateItem(entity, entity.Items.Count, (CustomFieldFormFieldItemBaseUpdateModel)item));
                }
                updated = true;
            }
            else
            {
                // Submitted items past the stored ones are appended. Count equals idx here because
                // no deletion happens on this path, so new orders continue the sequence: two
                // stored and four submitted items give the new ones orders 2 and 3.
                while (idx < items.Length)
                {
                    var item = items[idx];
                    if (item.Type == CustomFieldFormItemTypeEnum.Information)
                        entity.Items.Add(CreateItem(entity, entity.Items.Count, (CustomFieldFormInformationItemUpdateModel)item));
                    else
                        entity.Items.Add(await CreateItem(entity, entity.Items.Count, (CustomFieldFormFieldItemBaseUpdateModel)item));
                    updated = true;
                    idx++;
                }
            }
            
            return updated;
        }
        
        /// <summary>
        /// Label and content are replaced together through UpdateInformation when either one
        /// differs.
        /// </summary>
        private bool Update(
            CustomFieldFormInformationItemUpdateModel model,
            CustomFieldFormItem entity)
        {
            var updated = false;
            if ((model.Name != entity.InformationLabel) || (model.Content != entity.InformationContent))
            {
                entity.UpdateInformation(model.Name, model.Content);
                updated = true;
            }

            return updated;
        }

        /// <summary>
        /// The custom field is fetched only when the linked id or the required flag changes, so an
        /// unchanged item skips both the lookup and the internal-field check.
        /// </summary>
        private async Task<bool> Update(
             CustomFieldFormFieldItemBaseUpdateModel model,
             CustomFieldFormItem entity)
        {
            var updated = false;
            if ((model.CustomFieldId != entity.CustomFieldId) || (model.Required != entity.IsRequired))
            {
                var item = await this._customFieldRepository.GetAsync(model.CustomFieldId);
                
                // An internal field may sit on a form only as optional; CreateItem enforces the
                // same rule for new items.
                if (item.Visibility == CustomFieldVisibility.Internal && model.Required)
                    throw new ArgumentException<CustomFieldFormItem>("Internal Field cannot be set as required", ExceptionType.Undefined);
                
                entity.UpdateCustomField(item, model.Required);
                updated = true;
            }

            return updated;
        }

        /// <summary>
        /// Creates a field item at the given order after the same internal-field check as the
        /// in-place update.
        /// </summary>
        private async Task<CustomFieldFormItem> CreateItem(
            Tallarel.Helpdesk.DomainModel.CustomFieldForms.CustomFieldForm customFieldForm,
            int order,
            CustomFieldFormFieldItemBaseUpdateModel model)
        {
            var item = await this._customFieldRepository.GetAsync(model.CustomFieldId);
            
            if (item.Visibility == CustomFieldVisibility.Internal && model.Required)
                throw new ArgumentException<CustomFieldFormItem>("Internal Field cannot be set as required", ExceptionType.Undefined);
            
            return new CustomFieldFormItem(customFieldForm, order, item, model.Required);
        } 
        
        /// <summary>
        /// Information items hold only a label and content, so no repository lookup is needed.
        /// </summary>
        private CustomFieldFormItem CreateItem(
            Tallarel.Helpdesk.DomainModel.CustomFieldForms.CustomFieldForm customFieldForm,
            int order,
            CustomFieldFormInformationItemUpdateModel model)
        {
            return new CustomFieldFormItem(customFieldForm, order, model.Name, model.Content);
        } 
    }
}
