/*
 * Keeps the category, device, priority, article and file repositories, the user service and a
 * formatting sanitizer used to turn REST actions into domain actions. NewAutomationConverter
 * builds one directly and passes each incoming action to its CreateAction. Because every field is
 * readonly and set once, all of those conversions share the same dependencies.
 */
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.DevicesAndDepartments.Devices;
using Tallarel.Helpdesk.Priorities;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.Exceptions;

using Articles = Tallarel.Helpdesk.DomainModel.Articles;
using DomainModel = Tallarel.Helpdesk.DomainModel;

using Files = Tallarel.Helpdesk.Files;
using Secure = Tallarel.Helpdesk.DomainCore.Secure;
using Automations = Tallarel.Helpdesk.DomainModel.Automations;
using Tickets = Tallarel.Helpdesk.DomainModel.Automations.Tickets;
using RestModelArg = Tallarel.Helpdesk.RestModels.Resources;

namespace Tallarel.Helpdesk.RestModelConverters.Automations
{
  /// <summary>
  /// Holds the repositories, user service and sanitizer needed to turn REST actions into domain
  /// actions.
  /// </summary>
  internal partial class ActionConverter
  {
    private readonly ICategoryRepository _categoryRepository;
    private readonly IDeviceRepository _deviceRepository;
    private readonly IPriorityRepository _priorityRepository;
    private readonly IUserService _userService;
    /// <summary>
    /// Qualified with Helpdesk.KnowledgeBase because the Articles alias above names the
    /// domain-model namespace, not this one.
    /// </summary>
    private readonly Helpdesk.KnowledgeBase.IArticleRepository _articleRepository;
    private readonly Files.IFileRepository _fileRepository;
    private readonly Secure.IWithFormattingSanitizer _sanitizer;

    /// <summary>
    /// All dependencies are stored as given; no null checks are made here.
    /// </summary>
    public ActionConverter(IUserService userService, IDeviceRepository deviceRepository, ICategoryRepository categoryRepository, IPriorityRepository priorityRepository, Files.IFileRepository fileRepository, Helpdesk.KnowledgeBase.IArticleRepository articleRepository, Secure.IWithFormattingSanitizer sanitizer)
    {
      // NewAutomationConverter passes its arguments by position, so reordering the parameters
      // would bind the wrong dependencies.
      _userService = userService;
      _deviceRepository = deviceRepository;
      _categoryRepository = categoryRepository;
      _priorityRepository = priorityRepository;
      _fileRepository = fileRepository;
      _articleRepository = articleRepository;
      _sanitizer = sanitizer;
    }
  }
}
