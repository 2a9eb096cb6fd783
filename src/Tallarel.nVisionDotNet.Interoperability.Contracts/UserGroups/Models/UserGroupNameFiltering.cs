/*
 * Wraps an optional text search whose model holds only a group name; Search may be null.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.UserGroups.Models;

/// <summary>
/// User group filter
/// </summary>
public class UserGroupNameFiltering
{
    public TextSearchSettings<UserGroupNameSearchModel>? Search { get; set; }
}
