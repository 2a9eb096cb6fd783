/*
 * Tells applications from websites. Because the values are not numbered, Application is 0 and
 * Website is 1.
 */
namespace Tallarel.BusinessView.RestModels.Resources.Applications
{
    public enum ApplicationType
    {
        Application,
        Website
    }
}
