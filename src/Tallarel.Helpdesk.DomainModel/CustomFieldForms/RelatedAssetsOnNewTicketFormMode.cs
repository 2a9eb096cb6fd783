namespace Tallarel.Helpdesk.DomainModel.CustomFieldForms
{
    /// <summary>
    /// The display type of the "Related assets" panel on the new ticket page.
    /// </summary>
    public enum RelatedAssetsOnNewTicketFormMode
    {
        /// <summary>
        /// The default, 0, hides the panel; the last value makes a related asset mandatory.
        /// </summary>
        DoNotDisplayRelatedAssets,
        AllowAddingRelatedAssets,
        RequireAddingRelatedAsset
    }
}
