/*
 * Builds the predicates a user repository applies when querying users. Each class implements
 * IFilter<User> by returning a lambda expression over the User entity, so the predicate can be
 * translated into a query instead of running in memory. Filters that take a parameter store it in
 * a readonly field set by the constructor and capture it in the expression when Filter is read.
 * The search filter gathers one predicate per filled search field and merges them through OrAlso.
 */
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Common.App.Expressions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Models;
using Tallarel.nVisionDotNet.Interoperability.Domain.Enums;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;

namespace Tallarel.nVisionDotNet.Interoperability.App.Users.Specifications.Filter;

/// <summary>
///     Filters users that have an ongoing absence
/// </summary>
public sealed class AbsentUserFilter : IFilter<User>
{
    /// <inheritdoc />
    public Expression<Func<User, bool>> Filter => u => u.OngoingAbsence != null;
}

/// <summary>
///     Filters out deleted and merged users
/// </summary>
public class NotDeletedNotMergedFilter : IFilter<User>
{
    /// <inheritdoc />
    public Expression<Func<User, bool>> Filter => x => !x.Deleted && !x.Merged;
}

/// <summary>
///     Filters users into which the given user was merged
/// </summary>
public class PrimaryUserFilter : IFilter<User>
{
    /// <summary>
    /// Id of the user that was merged away. A user matches when any entry of its UsersMerged
    /// collection carries this id.
    /// </summary>
    private readonly int _userMergedId;

    public PrimaryUserFilter(int userMergedId)
    {
        _userMergedId = userMergedId;
    }

    /// <inheritdoc />
    public Expression<Func<User, bool>> Filter => x => x.UsersMerged.Any(y => y.UserMergedId == _userMergedId);
}

/// <summary>
///     Filters absent users whose replacement is one of the given users
/// </summary>
public sealed class ReplacementUserFilter : IFilter<User>
{
    /// <summary>
    /// Ids of the replacement users. An empty collection matches no user, because Contains is false
    /// for every id.
    /// </summary>
    private readonly IReadOnlyCollection<int> _replacementUserIds;

    public ReplacementUserFilter(IReadOnlyCollection<int> replacementUserIds)
    {
        _replacementUserIds = replacementUserIds;
    }

    /// <inheritdoc />
    public Expression<Func<User, bool>> Filter => u =>
        u.OngoingAbsence != null && _replacementUserIds.Contains(u.OngoingAbsence.ReplacementUserId);
}

/// <summary>
///     Filters users by their activation state
/// </summary>
public sealed class UserActivatedFilter : IFilter<User>
{
    /// <summary>
    /// True keeps only activated users and false keeps only non-activated ones. The choice between
    /// the two expressions is made each time Filter is read.
    /// </summary>
    private readonly bool _activated;

    public UserActivatedFilter(bool activated)
    {
        _activated = activated;
    }

    /// <inheritdoc />
    public Expression<Func<User, bool>> Filter => _activated ? u => u.Activated : u => !u.Activated;
}

/// <summary>
///     Filters users by whether they may use the chat
/// </summary>
public sealed class UserChatPermissionFilter : IFilter<User>
{
    /// <summary>
    /// True keeps users whose ChatPermission is any value other than Deny, and false keeps only
    /// users set to Deny, so the two settings split all users between them.
    /// </summary>
    private readonly bool _hasChatPermission;

    public UserChatPermissionFilter(bool hasChatPermission)
    {
        _hasChatPermission = hasChatPermission;
    }

    /// <inheritdoc />
    public Expression<Func<User, bool>> Filter =>
        _hasChatPermission ? u => u.ChatPermission != ChatPermission.Deny : u => u.ChatPermission == ChatPermission.Deny;
}

/// <summary>
///     Filters users by their enabled state
/// </summary>
public sealed class UserEnabledFilter : IFilter<User>
{
    private readonly bool _enabled;

    public UserEnabledFilter(bool enabled)
    {
        _enabled = enabled;
    }

    /// <inheritdoc />
    public Expression<Func<User, bool>> Filter => _enabled ? u => u.Enabled : u => !u.Enabled;
}

/// <summary>
///     Filters users whose full name, user name or e-mail matches the search
/// </summary>
public sealed class UserFullNameAndUserNameFilter : IFilter<User>
{
    /// <summary>
    /// Declared nullable although the constructor takes a non-null value. Filter dereferences it
    /// with the null-forgiving operator, while Fields may itself be null and is checked with ?.
    /// below.
    /// </summary>
    private readonly TextSearchSettings<UserTextSearchModel>? _search;

    public UserFullNameAndUserNameFilter(TextSearchSettings<UserTextSearchModel> search)
    {
        _search = search;
    }

    /// <inheritdoc />
    public Expression<Func<User, bool>> Filter
    {
        get
        {
            var list = new List<Expression<Func<User, bool>>>();
            var search = _search!.Fields;

            if (!string.IsNullOrEmpty(search?.FullName))
            {
                // The text is copied into a local so the expression captures a plain string. The
                // case-insensitive branch lowers both sides, so a search of "Ann" matches a
                // FullName of "JOANNA", since "joanna" contains "ann".
                string fullName = search!.FullName!;
                list.Add(_search.CaseSensitive
                    ? u => u.FullName != null && u.FullName.Contains(fullName)
                    : u => u.FullName != null && u.FullName.ToLower().Contains(fullName.ToLower()));
            }

            if (!string.IsNullOrEmpty(search?.UserName))
            {
                string userName = search!.UserName!;
                list.Add(_search.CaseSensitive
                    ? u => u.UserName != null && u.UserName.Contains(userName)
                    : u => u.UserName != null && u.UserName.ToLower().Contains(userName.ToLower()));
            }

            // An e-mail search adds two predicates, one over the primary Email and one over the
            // Emails string, so a user matches when the text appears in either.
            if (!string.IsNullOrEmpty(search?.Email))
            {
                string email = search!.Email!;
                list.Add(_search.CaseSensitive
                    ? u => u.Email != null && u.Email.Contains(email)
                    : u => u.Email != null && u.Email.ToLower().Contains(email.ToLower()));
                list.Add(_search.CaseSensitive
                    ? u => u.Emails != null && u.Emails.Contains(email)
                    : u => u.Emails != null && u.Emails.ToLower().Contains(email.ToLower()));
            }

            // Null or empty fields add nothing to the list, so only filled fields take part in the
            // merged predicate.
            return list.OrAlso();
        }
    }
}
