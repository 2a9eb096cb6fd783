/*
 * Turns a script role into a visibility predicate: Admin sees every script, User sees only scripts
 * with a published version number, and None sees nothing.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Interoperability.Domain.Enums;
using Tallarel.nVisionDotNet.Scripts.Domain.Models;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Repositories.Filters;

public sealed class UserRoleScriptFilter : IFilter<Script>
{
    private UserRoleScript _userRole;

    public UserRoleScriptFilter(UserRoleScript userRole)
    {
        _userRole = userRole;
    }

    public Expression<Func<Script, bool>> Filter
    {
        get
        {
            // The switch runs on each read of Filter, so a role outside the three listed throws
            // NotSupportedException then, not at construction.
            Expression<Func<Script, bool>> filter = _userRole switch
            {
                UserRoleScript.Admin => x => true,
                UserRoleScript.User => x => x.PublishedVersionNumber.HasValue,
                UserRoleScript.None => x => false,
                _ => throw new NotSupportedException($"The user role '{_userRole}' is not supported."),
            };

            return filter;
        }
    }
}
