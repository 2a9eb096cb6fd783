/*
 * Reads remote user groups, either one by its integer id or all of them as a sequence.
 */
using System.Collections.Generic;
using Tallarel.Core.Domain.Model.Users;

namespace Tallarel.Core.Domain.Interface.Courier.Modules
{
    public interface IGroupRemoteModule
    {
        RemoteUserGroup GetGroupById(int id);

        IEnumerable<RemoteUserGroup> GetGroups();
    }
}
