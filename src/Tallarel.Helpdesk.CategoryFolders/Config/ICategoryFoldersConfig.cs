/*
 * Exposes the maximum folder depth so that any implementation can supply the limit.
 */
namespace Tallarel.Helpdesk.CategoryFolders.Config;

public interface ICategoryFoldersConfig
{
    int MaxDepth { get; }
}
