/*
 * Gives the rest of the program a Department store keyed by int over InteroperabilityDbContext. It
 * declares no members, so each operation comes from GenericRepository and uses the injected mapper
 * and context.
 */
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Repositories;
using Tallarel.nVisionDotNet.Interoperability.App.Departments.Repositories;
using Tallarel.nVisionDotNet.Interoperability.Domain.Departments;
using Tallarel.nVisionDotNet.Interoperability.Infrastructure.DataAccess.DbContexts;
using MapsterMapper;

namespace Tallarel.nVisionDotNet.Interoperability.Infrastructure.DataAccess.Repositories;

public sealed class DepartmentRepository(IMapper mapper, InteroperabilityDbContext dbContext)
    : GenericRepository<Department, int, InteroperabilityDbContext>(mapper, dbContext), IDepartmentRepository;
