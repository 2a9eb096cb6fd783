/*
 * Represents one row of a custom field form. A row is either a reference to a custom field or a
 * block of information text, chosen by Type. Each constructor and update method sets Type and
 * fills only the members of its own kind, leaving the other kind's members null. Order places the
 * item within its parent form.
 */
using System;

using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainModel.CustomFieldForms
{
    public class CustomFieldFormItem : IEntity<Guid>
    {
        protected CustomFieldFormItem()
        {
        }

        public CustomFieldFormItem(CustomFieldForm customFieldForm, int order, CustomFields.CustomField customField, bool isRequired, Guid? id = null)
        {
            Id = id ?? Guid.NewGuid();
            Type = CustomFieldFormItemType.CustomField;

            // The key and the navigation are both set, so they agree from construction.
            CustomFieldFormId = customFieldForm.Id;
            CustomFieldForm = customFieldForm;

            Order = order;

            CustomFieldId = customField.Id;
            CustomField = customField;
            IsRequired = isRequired;
        }

        public CustomFieldFormItem(CustomFieldForm customFieldForm, int order, string informationLabel, string informationContent, Guid? id = null)
        {
            Id = id ?? Guid.NewGuid();
            Type = CustomFieldFormItemType.Information;

            CustomFieldFormId = customFieldForm.Id;
            CustomFieldForm = customFieldForm;

            Order = order;
            InformationLabel = informationLabel;
            InformationContent = informationContent;
            // Information items are never required, and UpdateInformation keeps this rule when an
            // item switches kind.
            IsRequired = false;
        }

        public Guid Id { get; protected internal set; }

        public Guid CustomFieldFormId { get; protected internal set; }

        /// <summary>
        /// Parent
        /// </summary>
        public virtual CustomFieldForm CustomFieldForm { get; protected internal set; }

        public int Order { get; protected internal set; }

        public bool IsRequired { get; set; }

        public CustomFieldFormItemType Type { get; protected internal set; }

        public Guid? CustomFieldId { get; protected internal set; }

        public virtual CustomFields.CustomField CustomField { get; protected internal set; }

        public string InformationLabel { get; protected internal set; }

        public string InformationContent { get; protected internal set; }


        public void UpdateInformation(string informationLabel, string informationContent)
        {
            Type = CustomFieldFormItemType.Information;
            InformationLabel = informationLabel;
            InformationContent = informationContent;
            // Clearing the field reference and its key lets a custom field item become an
            // information block without a stale link.
            CustomFieldId = null;
            CustomField = null;
            IsRequired = false;
        }

        public void UpdateCustomField(CustomFields.CustomField customField, bool isRequired)
        {
            Type = CustomFieldFormItemType.CustomField;
            CustomFieldId = customField.Id;
            CustomField = customField;
            // The reverse switch clears the information text, so a custom field item carries no
            // leftover label.
            InformationLabel = null;
            InformationContent = null;
            IsRequired = isRequired;
        }
    }
}
