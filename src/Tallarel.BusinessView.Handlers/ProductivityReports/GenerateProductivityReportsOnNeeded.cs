/*
 * Handles a ProductivityReportsNeeded event by choosing which users to check, asking the alerts
 * service to generate alerts for them, and raising one ProductivityReportGenerated event for each
 * receiver who has alerts about other users. If any receiver is an admin, every user is checked.
 * Otherwise the set shrinks to members of groups that a receiver supervises plus the receivers'
 * subordinates. Each non-admin receiver then gets a further narrowed view of that set. The unit of
 * work is saved after all events are triggered, and the elapsed time is logged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Tallarel.BusinessView.Domain;
using Tallarel.BusinessView.Domain.Interface.Users;
using Tallarel.BusinessView.Domain.Interface.Users.Group;
using Tallarel.BusinessView.Productivity.DomainEvents;
using Tallarel.BusinessView.ProductivityAlerts;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Domain.Model.Users.BusinessView;
using Tallarel.nVision.Web.DomainCore.Logging;

namespace Tallarel.BusinessView.Handlers.ProductivityReports
{
    public class GenerateProductivityReportsOnNeeded : IHandle<ProductivityReportsNeeded>
    {
        private readonly IEventBus _eventBus;
        private readonly ILocalUserGroupRepository _localUserGroupRepository;
        private readonly ILocalUserRepository _localUserRepository;
        private readonly ILogger _logger;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IUserProductivityAlertsService _userProductivityAlertsService;

        public GenerateProductivityReportsOnNeeded(ILocalUserRepository localUserRepository, 
            ILocalUserGroupRepository localUserGroupRepository,
            IUserProductivityAlertsService userProductivityAlertsService,
            IEventBus eventBus,
            IUnitOfWork unitOfWork,
            ILoggerFactory loggerFactory)
        {
            _localUserRepository = localUserRepository;
            _localUserGroupRepository = localUserGroupRepository;
            _logger = loggerFactory.Get("ProductivityAlertsGenerating");
            _userProductivityAlertsService = userProductivityAlertsService;
            _eventBus = eventBus;
            _unitOfWork = unitOfWork;
        }

        public void Handle(ProductivityReportsNeeded domainEvent)
        {
            _logger.Info($"Running productivity reports generating for {domainEvent.UserReceiverIds.Length} users with date {domainEvent.From}");
            
            var userReceiverIds = domainEvent.UserReceiverIds;
            var timer = new Stopwatch();
            timer.Start();
            
            // Starts as every user and stays that way when at least one receiver is an admin.
            var users = _localUserRepository.GetAll();
            var userReceivers = _localUserRepository.GetAll().Where(u => userReceiverIds.Contains(u.Id));

            // For example, with receivers A, who supervises group G, and B, who has subordinate S,
            // the set becomes the members of G together with S.
            if (!userReceivers.Any(u => u.UserRoleBv == UserRoleSt.Admin))
            {
                var groupsWithSupervisors = _localUserGroupRepository.GetAll().Where(g => g.IdSupervisor != null && userReceiverIds.Contains(g.IdSupervisor.Value))
                    .Select(g => g.Id);
                users = _localUserRepository.GetAll()
                    .Where(u => u.AllGroups.Select(g => g.UserGroupId).Intersect(groupsWithSupervisors).Any())
                    .Union(_localUserRepository.GetAll()
                        .Where(u => userReceivers.SelectMany(s => s.AllSubordinates.Select(x => x.SubordinateId)).Contains(u.Id)));
            }

            // Ids are de-duplicated so the service receives each user once, even if the union
            // returned two objects with the same Id.
            var userIds = users.Select(u => u.Id).Distinct().ToArray();
            // .Result blocks until the asynchronous generation finishes. The result is looked up
            // by user Id below, and each value carries its own alert Id.
            var alertsGenerated = _userProductivityAlertsService.GenerateUserProductivityAlerts(domainEvent.From, 
                domainEvent.To, 
                userIds, 
                domainEvent.ProductivityAlertEnabled, 
                domainEvent.ProductivityAlertThreshold, 
                domainEvent.UnProductiveAlertEnabled, 
                domainEvent.UnProductiveAlertThreshold).Result;
            
            if (alertsGenerated.Any())
            {
                var groups = _localUserGroupRepository.GetAll();
                foreach (var alertReceiver in userReceivers.ToList())
                {
                    var receiverSubordinatesIds = alertReceiver.AllSubordinates.Select(s => s.SubordinateId).ToList();
                    // Admin receivers keep the whole set checked above.
                    var usersFiltered = users;
                    if (alertReceiver.UserRoleBv != UserRoleSt.Admin)
                    {
                        // A non-admin receiver sees only members of groups they supervise plus
                        // their own subordinates, so one receiver never gets another's users.
                        usersFiltered = users
                            .Where(u => u.AllGroups.Select(g => g.UserGroupId).Intersect(groups.Where(g => g.IdSupervisor == alertReceiver.Id).Select(g => g.Id)).Any())
                            .Union(users.Where(u => receiverSubordinatesIds.Contains(u.Id)));
                    }

                    var alertsGeneratedForReceiver = new List<Guid>();
                    // The receiver's own alert is left out, and users without a generated alert
                    // are skipped.
                    foreach (var userFiltered in usersFiltered.ToList().Where(u => alertsGenerated.ContainsKey(u.Id) && u.Id != alertReceiver.Id))
                    {
                        alertsGeneratedForReceiver.Add(alertsGenerated[userFiltered.Id].Id);
                    }
                    
                    // No event is raised for a receiver whose filtered users produced no alerts.
                    if (alertsGeneratedForReceiver.Any())
                    {
                        _logger.Info($"Productivity reports generated for user {alertReceiver.Id}, reported {alertsGeneratedForReceiver.Count} users");

                        _eventBus.Trigger(new ProductivityReportGenerated(domainEvent.From,
                                domainEvent.To,
                                alertReceiver.Id,
                                domainEvent.Origin,
                                domainEvent.ProductivityAlertEnabled,
                                domainEvent.ProductivityAlertThreshold,
                                domainEvent.UnProductiveAlertEnabled,
                                domainEvent.UnProductiveAlertThreshold, 
                                alertsGeneratedForReceiver.ToArray()));
                    }
                }
            }
            
            // Runs even when no alerts were generated, so any work done by the service is still
            // committed.
            _unitOfWork.SaveChanges();
            
            timer.Stop();
            // The count is the number of entries in the alert result, and milliseconds divided by
            // 1000.0 give seconds, for example 2500 ms is logged as 2.5 s.
            _logger.Info($"Running productivity reports generating completed. Users found: {alertsGenerated.Count}, time: {timer.ElapsedMilliseconds / 1000.0} s");
        }
    }
}
