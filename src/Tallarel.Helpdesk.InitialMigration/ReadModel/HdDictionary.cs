/*
 * Holds one typed dictionary entry: an item id, its item type and its name.
 */
namespace Tallarel.Helpdesk.InitialMigration.ReadModel
{
    public class HdDictionary
    {
        public int HdDictionaryItemId { get; set; }

        public HdDictionaryItemTypeEnum HdDictionaryItemType { get; set; }

        public string Name { get; set; }
    }
}
