/*
 * Reads departments straight from the public database context by projecting its Companies set into
 * RemoteDepartment rows; the id lookup and the full list share that one projection.
 */
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments.Models.Responses;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.NVisionPublic;

using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Departments;

public sealed class DepartmentDbService : IDepartmentDbService
{
    private INVisionPublicDbContext _dbContext;

    public DepartmentDbService(INVisionPublicDbContext dbContext)
    {
        _dbContext = dbContext;
    }

    /// <summary>
    /// Deferred query: nothing runs until it is enumerated, so later filters still translate to
    /// SQL. Id comes from Companyid, and a null Name becomes an empty string.
    /// </summary>
    public IQueryable<RemoteDepartment> GetDepartmentQuery()
    => _dbContext.Companies
                 .Select(x => new RemoteDepartment
                 {
                     Id = x.Companyid,
                     Name = x.Name ?? ""
                 });

    /// <summary>
    /// Filters after projection on Id, which maps back to Companyid; when no row matches,
    /// FirstOrDefaultAsync yields the default instead of throwing.
    /// </summary>
    public async Task<RemoteDepartment> GetDepartmentByIdAsync(int id, CancellationToken cancellationToken = default)
    => await GetDepartmentQuery().FirstOrDefaultAsync(x => x.Id == id, cancellationToken);

    public async Task<ICollection<RemoteDepartment>> GetDepartmentsAsync(CancellationToken cancellationToken = default)
    => await GetDepartmentQuery().ToListAsync(cancellationToken);
}
