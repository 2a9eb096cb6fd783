/*
 * Applies an edit to one stored custom field. RunCommand loads the field by id. Validate then
 * rejects a blank name, any change of type or visibility, and a new name already in use. Only
 * after that does UpdateByType route to the type-specific Update overload. Each overload starts
 * with UpdateBase for name and placeholder, then compares its own default values, changes the
 * loaded entity in place and reports whether anything differed. Only a true result stamps the
 * entity and passes it to the repository's Update.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.CustomFieldForm.Commands;
using Tallarel.Helpdesk.CustomFieldForm.Filters.CustomFields;
using Tallarel.Helpdesk.CustomFieldForm.Repository;
using Tallarel.Helpdesk.DomainModel.CustomFields;
using Tallarel.Helpdesk.RestModels.Resources.CustomFields;
using Tallarel.nVision.Web.DateAndTime;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;
using ArgumentException = Tallarel.nVision.Web.Exceptions.ArgumentExceptions;

namespace Tallarel.HelpDesk.CQHandle.Command.CustomFieldForms
{
    /// <summary>
    /// RunCommand overrides the BaseHandler hook; its bool result is true only when at least one
    /// stored value actually changed.
    /// </summary>
    public sealed class UpdateCustomFieldCommandHandler
        : BaseHandler<UpdateCustomFieldCommand>
    {
        /// <summary>
        /// Supplies the user recorded as the editor when a changed field is saved.
        /// </summary>
        readonly Tallarel.HelpDesk.Domain.IOriginContext _origin;
        /// <summary>
        /// Provides the UTC time stamped on a changed field.
        /// </summary>
        readonly Tallarel.nVision.Web.DateAndTime.IDateTimeProvider _dateTimeProvider;
        /// <summary>
        /// Used both to load the field being edited and to look up other fields by name during
        /// validation.
        /// </summary>
        readonly Tallarel.Helpdesk.CustomFieldForm.Repository.ICustomFieldRepository _customFieldRepository;

        public UpdateCustomFieldCommandHandler(
            Tallarel.HelpDesk.Domain.IOriginContext origin,
            Tallarel.nVision.Web.DateAndTime.IDateTimeProvider dateTimeProvider,
            Tallarel.Helpdesk.CustomFieldForm.Repository.ICustomFieldRepository customFieldRepository)
        {
            _origin = origin;
            _dateTimeProvider = dateTimeProvider;
            _customFieldRepository = customFieldRepository;
        }

        protected override async Task<bool> RunCommand(Tallarel.Helpdesk.CustomFieldForm.Commands.UpdateCustomFieldCommand cmd)
        {
            // The field is loaded before validation because the type, visibility and name checks
            // compare against the stored values.
            var entity = await this._customFieldRepository.GetAsync(cmd.Id);

            // Validation runs before any property is touched, so a rejected command throws while
            // the loaded entity is still unchanged.
            await Validate(cmd.Model, entity);

            var updated = UpdateByType(cmd.Model, entity);
            // Stamping and saving are skipped when every submitted value matches, so resubmitting
            // an identical model leaves the stored edit time and user as they were.
            if (updated)
            {
                entity.Update(this._dateTimeProvider.UtcNow(), this._origin.Origin.User);
                this._customFieldRepository.Update(entity);
            }

            return updated;
        }

        /// <summary>
        /// Throws on the first rule that fails. The name query runs last and only when the name
        /// really changes, so an unchanged name costs no repository call.
        /// </summary>
        private async Task Validate(
            Tallarel.Helpdesk.RestModels.Resources.CustomFields.CustomFieldBaseUpdateModel model,
            Tallarel.Helpdesk.DomainModel.CustomFields.CustomField entity)
        {
            // A name of only whitespace, such as "   ", trims to empty and is rejected the same as
            // a null name.
            Require.IsFalse<ArgumentNullException<CustomField>>(string.IsNullOrEmpty(model.Name?.Trim()), 
                () => new ArgumentNullException<CustomField>("Name is null or empty", ExceptionType.Undefined));

            // Type and visibility are fixed once a field exists. UpdateByType also relies on
            // model.Type equalling the stored type when it casts the entity.
            if (model.Type != entity.Type)
                throw new ArgumentException<CustomField>($"Can't change filed type from {entity.Type} to {model.Type}", ExceptionType.Undefined);
                
            if (model.Visibility != entity.Visibility)
                throw new ArgumentException<CustomField>($"Can't change filed visibility from {entity.Visibility} to {model.Visibility}", ExceptionType.Undefined);

            // The comparison ignores case and surrounding spaces, so renaming "Priority" to "
            // priority" skips the uniqueness query and cannot collide with the field itself. Any
            // other rename throws if NameFilter finds any existing field.
            if (entity.Name.ToLower().Trim() != model.Name?.ToLower()?.Trim())
            {
                var nameExisted = await this._customFieldRepository.Get(new IFilter<CustomField>[] { new NameFilter(model.Name, true) }, null).AnyAsync();
                if (nameExisted)
                    throw new ArgumentException<CustomField>("The name is already in use", ExceptionType.Undefined);
            }
        }

        /// <summary>
        /// Picks the overload by the shared Type value and casts both the model and the entity to
        /// their subclasses. A model or entity whose runtime class doesn't fit its Type throws
        /// InvalidCastException here.
        /// </summary>
        private bool UpdateByType(Tallarel.Helpdesk.RestModels.Resources.CustomFields.CustomFieldBaseUpdateModel model, Tallarel.Helpdesk.DomainModel.CustomFields.CustomField entity)
        {
            switch (model.Type)
            {
                case Tallarel.Helpdesk.DomainModel.CustomFields.CustomFieldType.Text:
                    return Update((CustomTextFieldUpdateModel)model, (Tallarel.Helpdesk.DomainModel.CustomFields.CustomTextField)entity);
                case Tallarel.Helpdesk.DomainModel.CustomFields.CustomFieldType.Select:
                    return Update((CustomSelectFieldUpdateModel)model, (Tallarel.Helpdesk.DomainModel.CustomFields.CustomSelectField)entity);
                case Tallarel.Helpdesk.DomainModel.CustomFields.CustomFieldType.MultiSelect:
                    return Update((CustomMultiSelectFieldUpdateModel)model, (Tallarel.Helpdesk.DomainModel.CustomFields.CustomMultiSelectField)entity);
                case Tallarel.Helpdesk.DomainModel.CustomFields.CustomFieldType.NumberInt:
                    return Update((CustomNumberIntFieldUpdateModel)model, (Tallarel.Helpdesk.DomainModel.CustomFields.CustomNumberIntField)entity);
                case Tallarel.Helpdesk.DomainModel.CustomFields.CustomFieldType.NumberDecimal:
                    return Update((CustomNumberDecimalFieldUpdateModel)model, (Tallarel.Helpdesk.DomainModel.CustomFields.CustomNumberDecimalField)entity);
                case Tallarel.Helpdesk.DomainModel.CustomFields.CustomFieldType.Bool:
                    return Update((CustomBoolFieldUpdateModel)model, (Tallarel.Helpdesk.DomainModel.CustomFields.CustomBoolField)entity);
                case Tallarel.Helpdesk.DomainModel.CustomFields.CustomFieldType.Date:
                    return Update((CustomDateFieldUpdateModel)model, (Tallarel.Helpdesk.DomainModel.CustomFields.CustomDateField)entity);
                case Tallarel.Helpdesk.DomainModel.CustomFields.CustomFieldType.DateTime:
                    return Update((CustomDateTimeFieldUpdateModel)model, (Tallarel.Helpdesk.DomainModel.CustomFields.CustomDateTimeField)entity);
            }
            // Reached only for a Type value with no case above; no entity property has been
            // changed by then.
            throw new ArgumentOutOfRangeException(nameof(Tallarel.Helpdesk.DomainModel.CustomFields.CustomFieldType), model.Type.ToString());
        }

        /// <summary>
        /// The first step of every type-specific overload. It sets the name and placeholder only
        /// when they differ and returns whether either one did.
        /// </summary>
        private bool UpdateBase(Tallarel.Helpdesk.RestModels.Resources.CustomFields.CustomFieldBaseUpdateModel model, Tallarel.Helpdesk.DomainModel.CustomFields.CustomField entity)
        {
            var updated = false;
            if (model.Name != entity.Name)
            {
                // Stored trimmed. Validate has already rejected a null or blank name, so Trim
                // cannot meet null here.
                entity.Name = model.Name.Trim();
                updated = true;
            }
            if (model.Placeholder != entity.Placeholder)
            {
                entity.Placeholder = model.Placeholder;
                updated = true;
            }
            return updated;
        }

        /// <summary>
        /// Text fields change their default through UpdateDefaultValue rather than a setter. The
        /// result is true if either the base values or the default changed.
        /// </summary>
        private bool Update(Tallarel.Helpdesk.RestModels.Resources.CustomFields.CustomTextFieldUpdateModel model, Tallarel.Helpdesk.DomainModel.CustomFields.CustomTextField entity)
        {
            var updated = UpdateBase(model, entity);
            if (model.DefaultValue != entity.DefaultValue)
            {
                entity.UpdateDefaultValue(model.DefaultValue);
                updated = true;
            }
            
            return updated;
        }
        
        /// <summary>
        /// The option list is compared as a whole with CheckSelectionItemsIsEqual and replaced as a
        /// whole when it differs. A null Values throws ArgumentNullException from ToList.
        /// </summary>
        private bool Update(Tallarel.Helpdesk.RestModels.Resources.CustomFields.CustomSelectFieldUpdateModel model, Tallarel.Helpdesk.DomainModel.CustomFields.CustomSelectField entity)
        {
            var updated = UpdateBase(model, entity);
            if (!entity.CheckSelectionItemsIsEqual(model.Values.ToList()))
            {
                entity.SelectionItemsList = model.Values.ToList();
                updated = true;
            }
            if (model.DefaultValue != entity.DefaultIntValue)
            {
                entity.DefaultIntValue = model.DefaultValue;
                updated = true;
            }
            
            return updated;
        }

        /// <summary>
        /// Works like the select overload, but the default is a list, compared with
        /// CheckDefaultIndexesIsEqual and replaced as a whole. Both Values and DefaultValue must be
        /// non-null for ToList.
        /// </summary>
        private bool Update(Tallarel.Helpdesk.RestModels.Resources.CustomFields.CustomMultiSelectFieldUpdateModel model, Tallarel.Helpdesk.DomainModel.CustomFields.CustomMultiSelectField entity)
        {
            var updated = UpdateBase(model, entity);
            if (!entity.CheckSelectionItemsIsEqual(model.Values.ToList()))
            {
                entity.SelectionItemsList = model.Values.ToList();
                updated = true;
            }
            if (!entity.CheckDefaultIndexesIsEqual(model.DefaultValue.ToList()))
            {
                entity.DefaultIndexes = model.DefaultValue.ToList();
                updated = true;
            }
            
            return updated;
        }

        private bool Update(Tallarel.Helpdesk.RestModels.Resources.CustomFields.CustomNumberIntFieldUpdateModel model, Tallarel.Helpdesk.DomainModel.CustomFields.CustomNumberIntField entity)
        {
            var updated = UpdateBase(model, entity);
            if (model.DefaultValue != entity.DefaultIntValue)
            {
                entity.DefaultIntValue = model.DefaultValue;
                updated = true;
            }
            
            return updated;
        }

        /// <summary>
        /// Default and precision are checked independently. Changing only DecimalPrecision, for
        /// example from 2 to 4, still returns true and makes RunCommand save.
        /// </summary>
        private bool Update(Tallarel.Helpdesk.RestModels.Resources.CustomFields.CustomNumberDecimalFieldUpdateModel model, Tallarel.Helpdesk.DomainModel.CustomFields.CustomNumberDecimalField entity)
        {
            var updated = UpdateBase(model, entity);
            if (model.DefaultValue != entity.DefaultDecimalValue)
            {
                entity.DefaultDecimalValue = model.DefaultValue;
                updated = true;
            }
            if (model.DecimalPrecision != entity.DecimalPrecision)
            {
                entity.DecimalPrecision = model.DecimalPrecision;
                updated = true;
            }
            
            return updated;
        }

        /// <summary>
        /// Bool, date and date-time fields follow the same pattern: base properties first, then a
        /// single default compared with != and assigned directly.
        /// </summary>
        private bool Update(Tallarel.Helpdesk.RestModels.Resources.CustomFields.CustomBoolFieldUpdateModel model, Tallarel.Helpdesk.DomainModel.CustomFields.CustomBoolField entity)
        {
            var updated = UpdateBase(model, entity);
            if (model.DefaultValue != entity.DefaultBoolValue)
            {
                entity.DefaultBoolValue = model.DefaultValue;
                updated = true;
            }
            
            return updated;
        }

        private bool Update(Tallarel.Helpdesk.RestModels.Resources.CustomFields.CustomDateFieldUpdateModel model, Tallarel.Helpdesk.DomainModel.CustomFields.CustomDateField entity)
        {
            var updated = UpdateBase(model, entity);
            if (model.DefaultValue != entity.DefaultDateValue)
            {
                entity.DefaultDateValue = model.DefaultValue;
                updated = true;
            }
            
            return updated;
        }

        /// <summary>
        /// The last per-type overload. Any CustomFieldType without an overload here and a case in
        /// UpdateByType reaches the ArgumentOutOfRangeException.
        /// </summary>
        private bool Update(Tallarel.Helpdesk.RestModels.Resources.CustomFields.CustomDateTimeFieldUpdateModel model, Tallarel.Helpdesk.DomainModel.CustomFields.CustomDateTimeField entity)
        {
            var updated = UpdateBase(model, entity);
            if (model.DefaultValue != entity.DefaultDateTimeValue)
            {
                entity.DefaultDateTimeValue = model.DefaultValue;
                updated = true;
            }
            
            return updated;
        }

    }
}
