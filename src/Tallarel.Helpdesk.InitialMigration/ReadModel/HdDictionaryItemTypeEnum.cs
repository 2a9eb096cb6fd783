/*
 * Read-side dictionary items: Category is 0 and Priority is 1.
 */
namespace Tallarel.Helpdesk.InitialMigration.ReadModel
{
    public enum HdDictionaryItemTypeEnum
    {
        Category = 0,
        Priority = 1
    }
}
