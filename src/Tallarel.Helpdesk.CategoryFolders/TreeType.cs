/*
 * Enums for tree entry kinds and for category type modes.
 */
namespace Tallarel.Helpdesk.CategoryFolders;

public enum CategoryFolderTreeType
{
    Folder,
    Category
}

public enum CategoryTypeMode
{
    Tickets,
    Articles,
    AnonymousTickets
}
