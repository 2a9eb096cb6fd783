namespace Tallarel.Helpdesk.DataContext.DataInitializer.CustomFields.Store
{
    /// <summary>
    /// A legacy form field or a new field kept in the store; both are matched by their name.
    /// </summary>
    internal interface ICustomField
    {
        string OriginalName { get; }
    }
}
