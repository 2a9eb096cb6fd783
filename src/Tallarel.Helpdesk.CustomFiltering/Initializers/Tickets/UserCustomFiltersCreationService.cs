/*
 * Gives each admin and agent user a custom filtering record if the context has none for them. User
 * Ids from the user service are narrowed by role, and Ids that already own a UserCustomFiltering
 * are subtracted. The remaining Ids are passed to the custom filtering service, and one
 * SaveChanges follows.
 */
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.DomainCore.Logging;

namespace Tallarel.Helpdesk.CustomFiltering.Initializers.Tickets
{
  public class UserCustomFiltersCreationService : ICustomFilteringInitializer
  {
    private readonly ICustomFilteringContext _context;
    private readonly ILogger _logger;
    private readonly IUnitOfWork _unitOfWork;
    private readonly IUserCustomFilteringService _userCustomFilteringService;
    private readonly IUserService _userService;

    public UserCustomFiltersCreationService(ICustomFilteringContext context,
      IUserService userService,
      IUserCustomFilteringService userCustomFilteringService,
      IUnitOfWork unitOfWork,
      ILoggerFactory loggerFactory)
    {
      _context = context;
      _userService = userService;
      _userCustomFilteringService = userCustomFilteringService;
      _unitOfWork = unitOfWork;
      _logger = loggerFactory.Get();
    }

    public void Initialize()
    {
      // Only admins and agents get personal filter settings; other roles are left out.
      var allUserIds = _userService.GetUsers()
        .Where(user => user.UserRoleHd == Core.Domain.Model.Users.Helpdesk.UserRoleHd.Admin || user.UserRoleHd == Core.Domain.Model.Users.Helpdesk.UserRoleHd.Agent)
        .Select(u => u.Id)
        .ToList();

      // Only the user Id of each existing record is read, so the Except below compares plain Ids.
      var usersWithCustomFilters = _context.UserCustomFilterings.Select(vf => vf.User.Id).ToList();

      // Except also drops duplicate Ids. For example, admins or agents 1, 2 and 3 with existing
      // records for users 2 and 7 leave users 1 and 3.
      var usersToCreteCustomFilters = allUserIds.Except(usersWithCustomFilters).ToList();

      _logger.Info($"New user custom filterings: {usersToCreteCustomFilters.Count}");

      foreach (var user in usersToCreteCustomFilters) _userCustomFilteringService.AddUserCustomFiltering(user);

      // All new records are committed in one save, which still runs when no user needed one.
      _unitOfWork.SaveChanges();
    }
  }
}
