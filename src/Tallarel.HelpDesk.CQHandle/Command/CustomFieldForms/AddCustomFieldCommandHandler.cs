/*
 * Handles an add-custom-field command in three steps that must stay in this order. First Validate
 * checks the model and asks the repository whether a field with the same name already exists. Then
 * Create picks a typed builder, and the result is passed to the repository's Add. Every typed
 * builder trims the name and stamps the new field with the current origin user and the provider's
 * UTC time, both read at build time. Validation failures and an unknown or mismatched Type surface
 * as exceptions, so the command never reports false.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.Core.Domain;
using Tallarel.HelpDesk.Domain;
using Tallarel.Helpdesk.CustomFieldForm.Commands;
using Tallarel.Helpdesk.CustomFieldForm.Filters.CustomFields;
using Tallarel.Helpdesk.CustomFieldForm.Repository;
using Tallarel.Helpdesk.DomainModel.CustomFields;
using Tallarel.Helpdesk.RestModels.Resources.CustomFields;
using Tallarel.nVision.Web.DateAndTime;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.HelpDesk.CQHandle.Command.CustomFieldForms
{
    /// <summary>
    /// Turns an add-custom-field command into one new field entity of the kind named by the model's
    /// Type and hands it to the repository.
    /// </summary>
    public sealed class AddCustomFieldCommandHandler : BaseHandler<AddCustomFieldCommand>
    {
        /// <summary>
        /// Source of the user recorded as the creator of each new field.
        /// </summary>
        private readonly IOriginContext _origin;
        /// <summary>
        /// Supplies the UTC creation time, read once for each created field.
        /// </summary>
        private readonly IDateTimeProvider _dateTimeProvider;
        /// <summary>
        /// Used twice per command: first to look for a field with the same name, then to receive
        /// the new entity.
        /// </summary>
        private readonly ICustomFieldRepository _customFieldRepository;

        public AddCustomFieldCommandHandler(
            IOriginContext origin,
            IDateTimeProvider dateTimeProvider,
            ICustomFieldRepository customFieldRepository)
        {
            _origin = origin;
            _dateTimeProvider = dateTimeProvider;
            _customFieldRepository = customFieldRepository;
		}

        /// <summary>
        /// Returns true only after Add has been called; every failure path throws instead.
        /// </summary>
        protected override async Task<bool> RunCommand(AddCustomFieldCommand cmd)
        {
            // Validation runs before Create, so a null model or blank name is rejected here and
            // Create never dereferences a null model.
            await Validate(cmd?.Model);
            // A null command never reaches this line, because cmd?.Model hands null to Validate,
            // which rejects it.
            var entity = Create(cmd.Model);

            _customFieldRepository.Add(entity);

			return true;
        }

        private async Task Validate(CustomFieldBaseUpdateModel model)
        {
            Require.NotEmpty(model, () => new ArgumentNullException<CustomField>("Model is null"));
            // A name of only spaces counts as empty, because the check trims before testing.
            Require.IsFalse(string.IsNullOrEmpty(model.Name?.Trim()), () => new ArgumentNullException<CustomField>("Name is null or empty"));

            // The uniqueness check queries with the untrimmed name, while the entity is stored
            // with the trimmed one.
            var isExists = await _customFieldRepository.Get(new IFilter<CustomField>[] { new NameFilter(model.Name, true) }, null).AnyAsync();
            // True when the repository query with the name filter yields at least one existing
            // field.
            if (isExists)
            {
                throw new ArgumentException<CustomField>("The name is already in use");
            }
        }

        private CustomField Create(CustomFieldBaseUpdateModel model)
        {
            // Type must agree with the model's runtime class; a mismatch makes the cast throw
            // InvalidCastException rather than reach a constructor.
            switch (model.Type)
            {
                // Each cast gives the argument a static type, so the compiler binds every case to
                // the matching typed Create overload below. For example, Type Select with a
                // CustomSelectFieldUpdateModel reaches the select builder.
                case CustomFieldType.Text: return Create((CustomTextFieldUpdateModel)model);
                case CustomFieldType.Select: return Create((CustomSelectFieldUpdateModel)model);
                case CustomFieldType.MultiSelect: return Create((CustomMultiSelectFieldUpdateModel)model);
                case CustomFieldType.NumberInt: return Create((CustomNumberIntFieldUpdateModel)model);
                case CustomFieldType.NumberDecimal: return Create((CustomNumberDecimalFieldUpdateModel)model);
                case CustomFieldType.Bool: return Create((CustomBoolFieldUpdateModel)model);
                case CustomFieldType.Date: return Create((CustomDateFieldUpdateModel)model);
                case CustomFieldType.DateTime: return Create((CustomDateTimeFieldUpdateModel)model);

                default:
                    // Any Type value without a case, including one cast from an unlisted integer,
                    // ends here.
                    throw new ArgumentOutOfRangeException(nameof(CustomFieldType), model.Type.ToString());
            }
        }

        /// <summary>
        /// The stored name is trimmed, so "  Priority " becomes "Priority". Name is known to be
        /// non-blank here because Validate ran first.
        /// </summary>
        private CustomField Create(CustomTextFieldUpdateModel model)
        {
            return new CustomTextField(
                model.DefaultValue,
                model.Name.Trim(),
                model.Placeholder,
                model.Visibility,
                _origin.Origin.User,
                _dateTimeProvider.UtcNow());
        }

        /// <summary>
        /// Select fields take the option Values ahead of the default value.
        /// </summary>
        private CustomField Create(CustomSelectFieldUpdateModel model)
        {
            return new CustomSelectField(
                model.Values,
                model.DefaultValue,
                model.Name.Trim(),
                model.Placeholder,
                model.Visibility,
                _origin.Origin.User,
                _dateTimeProvider.UtcNow());
        }

        /// <summary>
        /// Built the same way as the single-select field, with Values first.
        /// </summary>
        private CustomField Create(CustomMultiSelectFieldUpdateModel model)
        {
            return new CustomMultiSelectField(
                model.Values,
                model.DefaultValue,
                model.Name.Trim(),
                model.Placeholder,
                model.Visibility,
                _origin.Origin.User,
                _dateTimeProvider.UtcNow());
        }

        /// <summary>
        /// Integer fields carry the default value, name, placeholder and visibility in the same
        /// order as the text field.
        /// </summary>
        private CustomField Create(CustomNumberIntFieldUpdateModel model)
        {
            return new CustomNumberIntField(
                model.DefaultValue,
                model.Name.Trim(),
                model.Placeholder,
                model.Visibility,
                _origin.Origin.User,
                _dateTimeProvider.UtcNow());
        }

        /// <summary>
        /// Passes DecimalPrecision right after the default value, ahead of the name.
        /// </summary>
        private CustomField Create(CustomNumberDecimalFieldUpdateModel model)
        {
            return new CustomNumberDecimalField(
                model.DefaultValue,
                model.DecimalPrecision,
                model.Name.Trim(),
                model.Placeholder,
                model.Visibility,
                _origin.Origin.User,
                _dateTimeProvider.UtcNow());
        }

        private CustomField Create(CustomBoolFieldUpdateModel model)
        {
            return new CustomBoolField(
                model.DefaultValue,
                model.Name.Trim(),
                model.Placeholder,
                model.Visibility,
                _origin.Origin.User,
                _dateTimeProvider.UtcNow());
        }

        /// <summary>
        /// Date and date-time fields differ only in the model type and entity class used.
        /// </summary>
        private CustomField Create(CustomDateFieldUpdateModel model)
        {
            return new CustomDateField(
                model.DefaultValue,
                model.Name.Trim(),
                model.Placeholder,
                model.Visibility,
               _origin.Origin.User,
                _dateTimeProvider.UtcNow());
        }

        private CustomField Create(CustomDateTimeFieldUpdateModel model)
        {
            return new CustomDateTimeField(
                model.DefaultValue,
                model.Name.Trim(),
                model.Placeholder,
                model.Visibility,
                _origin.Origin.User,
                _dateTimeProvider.UtcNow());
        }
    }
}
