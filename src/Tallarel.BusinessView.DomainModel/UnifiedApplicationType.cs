/*
 * Tells whether a unified entry is an application or a website.
 */
namespace Tallarel.BusinessView.DomainModel
{
    public enum UnifiedApplicationType
    {
        Application,
        Website
    }
}
