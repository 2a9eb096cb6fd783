/*
 * Turns a fixed-asset query and the calling user into a sequence of repository filters and one
 * sort order. AsEnumerableFilters lazily yields the not-deleted filter first, then an optional id
 * filter, then a restriction chosen by the user's role, then one filter per set field of
 * Filtering. OrderBy picks the first set field of Ordering in a fixed priority and falls back to
 * ascending id. Skip and Take are only carried here for whoever consumes the specification to page
 * with.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications.Filters;
using Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications.Ordering.FixedAssets;
using Tallarel.nVisionDotNet.FixedAssets.Contracts.Queries;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;
using Tallarel.nVisionDotNet.Interoperability.Domain.Enums;
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Interoperability;

using User = Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Interoperability.User;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications;

/// <summary>
/// The user from the primary constructor is read each time the filters are enumerated, so its role
/// and department access decide visibility at that moment, not at construction.
/// </summary>
public class FixedAssetSpecification(User user) : ISpecification<FixedAsset>
{
    public int[]? FixedAssetIds { get; init; }
    public FixedAssetFiltering? Filtering { get; init; }
    public FixedAssetOrdering? Ordering { get; init; }
    public int? Skip { get; set; }
    public int? Take { get; set; }
    
    /// <summary>
    /// As an iterator, nothing here runs until enumeration, and an unknown role throws only after
    /// the first filters have already been yielded.
    /// </summary>
    public IEnumerable<IFilter<FixedAsset>> AsEnumerableFilters()
    {
        yield return new NotDeletedFilter();
        
        // Requires a non-null array with at least one element, so an empty array adds no id
        // restriction rather than matching nothing.
        if (FixedAssetIds is { Length : > 0 })
            yield return new IdAssetsFilter(FixedAssetIds);
        
        switch (user.UserRoleNv)
        {
            case UserRoleNv.FullAdmin:
                //  no restrictions
                break;
            case UserRoleNv.User:
                // Assets the user is responsible for
                yield return new ResponsibleUserAssetsFilter(user.Id);
                break;
            // A moderator without the ServiceDesk module sees only assets they are responsible
            // for; with the module, full department access lifts the restriction, and otherwise
            // department or responsibility grants access.
            case UserRoleNv.GroupServiceDeskModerator:
                // Assets the user is responsible for
                if (!user.Modules.HasFlag(Common.Domain.License.NVisionModules.ServiceDesk))
                {
                    yield return new ResponsibleUserAssetsFilter(user.Id);
                    // Leaves the switch so the department logic below is skipped; enumeration
                    // continues with the Filtering block.
                    break;
                }

                // All assets if has access to all departments
                if (user.HasAccessToAllDepartments)
                    break;

                var departmentIds = user.HasAccessToDepartments.Select(d => d.DepartmentId).ToArray();
                
                // Combined with OR, so an asset passes if it belongs to any listed department or
                // the user is responsible for it, e.g. everything in departments 3 and 7 plus the
                // user's own assets elsewhere.
                yield return new OrFilter<FixedAsset>(
                    new DepartmentAssetsFilter(departmentIds),
                    // Assets the user is responsible for
                    new ResponsibleUserAssetsFilter(user.Id));
                break;
            default:
                throw new ArgumentOutOfRangeException($"Unexpected user role: {user.UserRoleNv}");
        }
        
        if (Filtering != null)
        {
            if (Filtering.TypeId.HasValue)
                yield return new TypeAssetsFilter(Filtering.TypeId.Value);
            
            if (Filtering.TypeFolderId.HasValue)
                yield return new TypeFolderAssetsFilter(Filtering.TypeFolderId.Value);
            
            if (Filtering.StatusId.HasValue)
                yield return new StatusAssetsFilter(Filtering.StatusId.Value);
            
            if (Filtering.ResponsibleUserId.HasValue)
                yield return new ResponsibleUserAssetsFilter(Filtering.ResponsibleUserId.Value);
            
            if (Filtering.OwnerHostId.HasValue)
                yield return new OwnerHostAssetsFilter(Filtering.OwnerHostId.Value);

            // The single owner department is wrapped in a one-element collection so the same
            // department filter can be reused.
            if (Filtering.OwnerDepartmentId.HasValue)
                yield return new DepartmentAssetsFilter([Filtering.OwnerDepartmentId.Value]);

            // Null and empty phrases are skipped; a whitespace-only phrase still yields a filter.
            if (!string.IsNullOrEmpty(Filtering.Phrase))
                yield return new PhraseAssetsFilter(Filtering.Phrase);

            if (!string.IsNullOrEmpty(Filtering.NamePhrase))
                yield return new NameAssetsFilter(Filtering.NamePhrase);

            if (!string.IsNullOrEmpty(Filtering.SerialNumberPhrase))
                yield return new SerialNumberAssetsFilter(Filtering.SerialNumberPhrase);

            if (!string.IsNullOrEmpty(Filtering.InventoryNumberPhrase))
                yield return new InventoryNumberAssetsFilter(Filtering.InventoryNumberPhrase);
        }
    }

    public IOrder<FixedAsset> OrderBy()
    {
        // The null-conditional with ?? false treats a missing Ordering as unset, and IsSet
        // supplies the direction; earlier checks win, so with both Name and Status set the result
        // sorts by Name.
        if (Ordering?.Id.IsSet(out var idAsc) ?? false)
            return new IdFixedAssetOrder(idAsc);
        
        if (Ordering?.Name.IsSet(out var nameAsc) ?? false)
            return new NameFixedAssetOrder(nameAsc);
        
        if (Ordering?.Type.IsSet(out var typeAsc) ?? false)
            return new TypeFixedAssetOrder(typeAsc);
        
        if (Ordering?.Status.IsSet(out var statusAsc) ?? false)
            return new StatusFixedAssetOrder(statusAsc);
        
        if (Ordering?.TicketCount.IsSet(out var ticketCountAsc) ?? false)
            return new TicketCountFixedAssetOrder(ticketCountAsc);
        
        if (Ordering?.ResponsibleUser.IsSet(out var responsibleUserAsc) ?? false)
            return new ResponsibleUserFixedAssetOrder(responsibleUserAsc);
        
        if (Ordering?.SerialNumber.IsSet(out var serialNumberAsc) ?? false)
            return new SerialNumberFixedAssetOrder(serialNumberAsc);
        
        if (Ordering?.InventoryNumber.IsSet(out var inventoryNumberAsc) ?? false)
            return new InventoryNumberFixedAssetOrder(inventoryNumberAsc);
        
        if (Ordering?.OwnerDepartment.IsSet(out var ownerDepartmentAsc) ?? false)
            return new OwnerDepartmentFixedAssetOrder(ownerDepartmentAsc);
        
        // Default order
        return new IdFixedAssetOrder(true);
    }
}
