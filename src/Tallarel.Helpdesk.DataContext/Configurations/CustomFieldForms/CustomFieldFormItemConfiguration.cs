/*
 * Maps custom field form items, each owned by one form through CustomFieldFormId and optionally
 * tied to a custom field, with required order, type and required flag.
 */
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;

namespace Tallarel.Helpdesk.DataContext.Configurations.CustomFieldForms;

public class CustomFieldFormItemConfiguration : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<CustomFieldFormItem>
{
	public CustomFieldFormItemConfiguration()
	{
		HasKey(x => x.Id);

		// Deleting a form deletes its items; this also fills the form's Items collection.
		HasRequired(customFieldFormItem => customFieldFormItem.CustomFieldForm)
			.WithMany(customFieldForm => customFieldForm.Items)
			.HasForeignKey(customFieldFormItem => customFieldFormItem.CustomFieldFormId)
			.WillCascadeOnDelete();

		// An item may have no custom field, and deleting a custom field is not cascaded to the
		// items that use it.
		HasOptional(customFieldFormItem => customFieldFormItem.CustomField)
			.WithMany()
			.HasForeignKey(customFieldFormItem => customFieldFormItem.CustomFieldId)
			.WillCascadeOnDelete(false);

		Property(x => x.Order)
			.IsRequired();

		Property(x => x.Type)
			.IsRequired();

		Property(x => x.IsRequired)
			.IsRequired();
	}
}
