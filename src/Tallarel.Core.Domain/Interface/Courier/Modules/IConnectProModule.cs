/*
 * Contract with a single call that sets the issue flag of a user given by numeric id.
 */
namespace Tallarel.Core.Domain.Interface.Courier.Modules
{
    public interface IConnectProModule
    {
        void SetUserIsIssue(int userId, bool isIssue);
    }
}
