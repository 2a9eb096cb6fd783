/*
 * Removes every activity exception tied to a deleted user group and saves the unit of work once
 * afterwards. Exceptions are matched by GroupId, and each one is deleted by its own Id through the
 * repository.
 */
using System.Linq;
using Tallarel.BusinessView.ActivityExceptions;
using Tallarel.BusinessView.Domain.Interface.Users.Group;
using Tallarel.BusinessView.Users.DomainEvents;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.BusinessView.Handlers.Users
{
    public class DeleteGroupExceptionsAfterGroupDeleted : IHandle<UserGroupDeleted>
    {
        private readonly IActivityExceptionsRepository _activityExceptionsRepository;
        private readonly IUnitOfWork _unitOfWork;

        public DeleteGroupExceptionsAfterGroupDeleted(IActivityExceptionsRepository activityExceptionsRepository, 
            ILocalUserGroupRepository localUserGroupRepository,
            IUnitOfWork unitOfWork)
        {
            _activityExceptionsRepository = activityExceptionsRepository;
            _unitOfWork = unitOfWork;
        }

        public void Handle(UserGroupDeleted domainEvent)
        {
            // ToList materialises the matches before any Delete call, so the loop does not
            // enumerate the query it is deleting from. When nothing matches, SaveChanges still
            // runs.
            var activityExceptions = _activityExceptionsRepository.GetAll().Where(g => g.GroupId == domainEvent.GroupId).ToList();
            foreach (var activityException in activityExceptions)
            {
                _activityExceptionsRepository.Delete(activityException.Id);
            }

            _unitOfWork.SaveChanges();
        }
    }
}
