/*
 * Information, AttentionRequired and Error, numbered 0 to 2.
 */
namespace Tallarel.Helpdesk.DomainModel.Notifications
{
    public enum ImportanceType
    {
        Information,
        AttentionRequired,
        Error
    }
}
