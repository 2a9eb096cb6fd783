namespace Tallarel.Helpdesk.DataContext.DataInitializer.CustomFields.Models
{
    /// <summary>
    /// The "type" of a legacy form field as stored in the form's JSON.
    /// </summary>
    internal enum OldCustomFieldType
    {
        text,
        date,
        select,
        information
    }
}
