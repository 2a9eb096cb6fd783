/*
 * Serves UserGroup entities keyed by int through GenericRepository over InteroperabilityDbContext.
 * It declares nothing itself, so all its operations come from the base class with the injected
 * mapper and context.
 */
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Repositories;
using Tallarel.nVisionDotNet.Interoperability.App.UserGroups.Repositories;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;
using Tallarel.nVisionDotNet.Interoperability.Infrastructure.DataAccess.DbContexts;
using MapsterMapper;

namespace Tallarel.nVisionDotNet.Interoperability.Infrastructure.DataAccess.Repositories;

public sealed class UserGroupRepository(IMapper mapper, InteroperabilityDbContext dbContext)
    : GenericRepository<UserGroup, int, InteroperabilityDbContext>(mapper, dbContext), IUserGroupRepository;
