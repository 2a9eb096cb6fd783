/*
 * Links a category dictionary item to a legacy user. Both ids are resolved through mappings.
 */
namespace Tallarel.Helpdesk.InitialMigration.ReadModel
{
    public class HdCategoryUser
    {
        public int HdDictionaryItemId { get; set; }

        public int HdUserId { get; set; }

        public int Id { get; set; }
    }
}
