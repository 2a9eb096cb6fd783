/*
 * Read-side article state; Draft is 0 and Published is 1.
 */
namespace Tallarel.Helpdesk.InitialMigration.ReadModel
{
    public enum HdArticleStatusEnum
    {
        Draft = 0,
        Published = 1
    }
}
