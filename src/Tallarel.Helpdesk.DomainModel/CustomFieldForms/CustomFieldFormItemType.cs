namespace Tallarel.Helpdesk.DomainModel.CustomFieldForms
{
    /// <summary>
    /// Determes weather a <see cref="CustomFieldFormItem"/> references a <see cref="CustomField"/>
    /// or a <see cref="InformationItem"/>.
    /// </summary>
    public enum CustomFieldFormItemType
    {
        /// <summary>
        /// An item is either a custom field or a static information item.
        /// </summary>
        CustomField,
        Information
    }
}
