/*
 * Builds the full REST model for one custom field, including a summary of every form it appears
 * on. A private switch on the field's Type picks a per-type builder that sets the default value
 * and type-specific data. Present then copies the common properties, audit dates and users onto
 * that model. Finally it fills CustomFieldForms by looking up form items in the injected form
 * context.
 */
using System;
using System.Linq;
using Tallarel.Helpdesk.CustomFieldForm.Context;
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;
using Tallarel.Helpdesk.DomainModel.CustomFields;
using Tallarel.Helpdesk.RestModels.Resources.CustomFieldForms;
using Tallarel.Helpdesk.RestModels.Resources.CustomFields;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CustomFieldForms
{
    public class GetCustomFieldPresenter : IPresenter<CustomField, CustomFieldBaseGetModel>
    {
        /// <summary>
        /// Source of the form items used to find the forms that contain the presented field; this
        /// class only reads from it.
        /// </summary>
        private readonly ICustomFieldFormContext _customFieldFormContext;
        public GetCustomFieldPresenter(ICustomFieldFormContext customFieldFormContext)
        {
            _customFieldFormContext = customFieldFormContext;
        }
        public CustomFieldBaseGetModel Present(CustomField presentable)
        {
            // The typed model must exist first, because the common properties below are written
            // onto the instance it returns.
            var model = CreateModel(presentable);
            model.Id = presentable.Id;
            model.Name = presentable.Name;
            model.Visibility = presentable.Visibility;
            model.Placeholder = presentable.Placeholder;
            model.CreationDate = presentable.CreationDate;
            model.LastUpdate = presentable.LastUpdateDate;
            // Both audit users are converted with ToRest, and the field's LastUpdateDate is
            // exposed as LastUpdate.
            model.CreatorUser = presentable.CreatorUser.ToRest();
            model.LastUpdateUser = presentable.LastUpdateUser.ToRest();

            // Each form item whose CustomFieldId equals this field's Id yields its form, with no
            // de-duplication: if one form held two items for this field, that form would be listed
            // twice. The query is deferred and runs at the ToArray call below; a field on no form
            // gets an empty array, not null.
            var customFieldFormItems = _customFieldFormContext.CustomFieldFormItems
                .Where(x => x.CustomFieldId == presentable.Id)
                .Select(x => x.CustomFieldForm);
            var customFieldForms = customFieldFormItems.ToArray();
            // Each form is reduced to a summary of Id, Name and LastUpdate, with its Creator
            // converted by ToRest and exposed as Author.
            model.CustomFieldForms = customFieldForms.Select(form => new CustomFieldFormSimpleGetModel
            {
                Id = form.Id,
                Name = form.Name,
                Author = form.Creator.ToRest(),
                LastUpdate = form.LastUpdate
            }).ToArray();

            return model;
        }

        /// <summary>
        /// Maps Type to the matching subclass and builder. If Type and the runtime class disagree,
        /// the cast throws InvalidCastException, and an unhandled Type throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private CustomFieldBaseGetModel CreateModel(CustomField presentable)
        {
            switch (presentable.Type)
            {
                case CustomFieldType.Text:
                    return CreateTargetModel((CustomTextField) presentable);
                case CustomFieldType.Select:
                    return CreateTargetModel((CustomSelectField) presentable);
                case CustomFieldType.MultiSelect:
                    return CreateTargetModel((CustomMultiSelectField) presentable);
                case CustomFieldType.NumberInt:
                    return CreateTargetModel((CustomNumberIntField) presentable);
                case CustomFieldType.NumberDecimal:
                    return CreateTargetModel((CustomNumberDecimalField) presentable);
                case CustomFieldType.Bool:
                    return CreateTargetModel((CustomBoolField) presentable);
                case CustomFieldType.Date:
                    return CreateTargetModel((CustomDateField) presentable);
                case CustomFieldType.DateTime:
                    return CreateTargetModel((CustomDateTimeField) presentable);
                default:
                    throw new ArgumentOutOfRangeException(nameof(CustomFieldType), presentable.Type.ToString());
            }
        }

        private CustomFieldBaseGetModel CreateTargetModel(CustomTextField presentable)
        {
            return new CustomTextFieldGetModel
            {
                DefaultValue = presentable.DefaultValue
            };
        }

        private CustomFieldBaseGetModel CreateTargetModel(CustomSelectField presentable)
        {
            // A null SelectionItemsList gives null Values; DefaultValue is a single int taken from
            // DefaultIntValue.
            return new CustomSelectFieldGetModel
            {
                Values = presentable.SelectionItemsList?.ToArray(),
                DefaultValue = presentable.DefaultIntValue
            };
        }

        private CustomFieldBaseGetModel CreateTargetModel(CustomMultiSelectField presentable)
        {
            // Both arrays are null when their sources are null, and are otherwise new arrays built
            // by ToArray.
            return new CustomMultiSelectFieldGetModel
            {
                Values = presentable.SelectionItemsList?.ToArray(), DefaultValue = presentable.DefaultIndexes?.ToArray()
            };
        }

        private CustomFieldBaseGetModel CreateTargetModel(CustomNumberIntField presentable)
        {
            return new CustomNumberIntFieldGetModel
            {
                DefaultValue = presentable.DefaultIntValue
            };
        }

        private CustomFieldBaseGetModel CreateTargetModel(CustomNumberDecimalField presentable)
        {
            // The precision comes from calling GetDecimalPrecision on the field each time it is
            // presented.
            return new CustomNumberDecimalFieldGetModel
            {
                DefaultValue = presentable.DefaultDecimalValue, DecimalPrecision = presentable.GetDecimalPrecision()
            };
        }

        private CustomFieldBaseGetModel CreateTargetModel(CustomBoolField presentable)
        {
            return new CustomBoolFieldGetModel
            {
                DefaultValue = presentable.DefaultBoolValue
            };
        }

        private CustomFieldBaseGetModel CreateTargetModel(CustomDateField presentable)
        {
            return new CustomDateFieldGetModel
            {
                DefaultValue = presentable.DefaultDateValue
            };
        }

        private CustomFieldBaseGetModel CreateTargetModel(CustomDateTimeField presentable)
        {
            return new CustomDateTimeFieldGetModel
            {
                DefaultValue = presentable.DefaultDateTimeValue
            };
        }
    }
}
