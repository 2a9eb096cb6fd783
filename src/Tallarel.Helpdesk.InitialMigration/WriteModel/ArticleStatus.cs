/*
 * Write-side article state with the same numbers as HdArticleStatusEnum.
 */
namespace Tallarel.Helpdesk.InitialMigration.WriteModel
{
    public enum ArticleStatus
    {
        Draft = 0,
        Published = 1
    }
}
