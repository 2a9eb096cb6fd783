using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Repositories;
using Tallarel.nVisionDotNet.Domain.Users;
using Tallarel.nVisionDotNet.Reporting.App.Features.Users.Repositories;
using Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.DbContexts;
using MapsterMapper;

namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Repositories;

/// <summary>
/// Users keyed by int; all data access comes from the generic repository over the shared scoped
/// context.
/// </summary>
internal sealed class UserRepository : GenericRepository<User, int, NVisionDbContext>, IUserRepository
{
    public UserRepository(IMapper mapper, NVisionDbContext dbContext) : base(mapper, dbContext)
    {
    }
}
