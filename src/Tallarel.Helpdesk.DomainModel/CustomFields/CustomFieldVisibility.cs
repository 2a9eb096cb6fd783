/*
 * Public = 0, so a default value is Public; Internal = 1.
 */
namespace Tallarel.Helpdesk.DomainModel.CustomFields
{
    public enum CustomFieldVisibility
    {
        Public,
        Internal
    }
}
