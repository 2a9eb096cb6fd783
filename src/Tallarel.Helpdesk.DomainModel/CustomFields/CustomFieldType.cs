namespace Tallarel.Helpdesk.DomainModel.CustomFields
{
    /// <summary>
    /// The type of a <see cref="CustomField"/>. 
    /// </summary>
    public enum CustomFieldType
    {
        /// <summary>
        /// The type decides how a field's value is stored and parsed.
        /// </summary>
        Text,
        Select,
        MultiSelect,
        NumberInt,
        NumberDecimal,
        Bool,
        Date,
        DateTime
    }
}
