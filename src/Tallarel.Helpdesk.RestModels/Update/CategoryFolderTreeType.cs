/*
 * Marks a node in the category tree as either a folder or a category.
 */
namespace Tallarel.Helpdesk.RestModels.Update
{
    public enum CategoryFolderTreeType
    {
        Folder,
        Category
    }
}
