/*
 * Comment visibility: Internal is 0 and the default, Public is 1.
 */
namespace Tallarel.Helpdesk.DomainModel.Tickets
{
    public enum CommentStatus
    {
        Internal,
        Public
    }
}
