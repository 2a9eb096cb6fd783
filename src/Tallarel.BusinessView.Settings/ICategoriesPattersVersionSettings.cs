/*
 * Read-only view of the version stored under CategoriesPatternVersion.
 */
namespace Tallarel.BusinessView.Settings
{
    public interface ICategoriesPattersVersionSettings
    {
        System.Version CategoriesPatternsVersion { get; }
    }
}
