/*
 * Builds a predicate that keeps fixed assets whose owner department is one of the given ids,
 * choosing a simpler expression for zero or one id.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications.Filters;

/// <summary>
/// Filtering fixed assets by department
/// </summary>
public class DepartmentAssetsFilter : IFilter<FixedAsset>
{
    private readonly int[] _departmentIds;

    public DepartmentAssetsFilter(params int[] departmentIds)
    {
        _departmentIds = departmentIds;
    }

    /// <summary>
    /// Chosen on each read: no ids match nothing; one id compares directly; more ids use Contains,
    /// guarded against assets without an owner department.
    /// </summary>
    public Expression<Func<FixedAsset, bool>> Filter => _departmentIds.Length switch
    {
        0 => asset => false,
        1 => asset => asset.OwnerDepartmentId == _departmentIds[0],
        _ => asset => asset.OwnerDepartmentId.HasValue
               && _departmentIds.Contains(asset.OwnerDepartmentId.Value)
    };
}
