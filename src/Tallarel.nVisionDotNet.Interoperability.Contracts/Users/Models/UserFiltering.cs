/*
 * Optional criteria for narrowing a user list; every property is nullable, so any criterion can be
 * left out.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Interoperability.Domain.Enums;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Models;

public class UserFiltering
{
    public bool? Absent { get; set; }
    public bool? Activated { get; set; }
    public bool? Enabled { get; set; }
    public int[]? Id { get; set; }
    public int[]? ReplacementUserId { get; set; }
    /// <summary>
    /// Typed as helpdesk roles (UserRoleHd), not as any of the other per-module role enums.
    /// </summary>
    public UserRoleHd[]? Roles { get; set; }
    /// <summary>
    /// Text search is typed over UserTextSearchModel, so it can target email, full name and user
    /// name.
    /// </summary>
    public TextSearchSettings<UserTextSearchModel>? Search { get; set; }
    public bool? UsersWithChatPermission { get; set; }
}
