/*
 * Supplies a fixed maximum folder nesting depth of two.
 */
namespace Tallarel.Helpdesk.CategoryFolders.Config;

public class CategoryFoldersConfig : ICategoryFoldersConfig
{
    public int MaxDepth => 2;
}
