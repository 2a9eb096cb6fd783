using Castle.Windsor;
using Tallarel.Core.Domain.Interface.Utils.Email;

namespace Tallarel.Core.App
{
    /// <summary>
    /// A unit of work whose module also queues e-mail; after a save it wakes the e-mail sender when
    /// the queue got new messages.
    /// </summary>
    public abstract class UnitOfWorkWithEmailHost : UnitOfWork
    {
        private readonly IEmailRepository _emailRepository;

        protected UnitOfWorkWithEmailHost(IWindsorContainer container, IEmailRepository emailRepository) : base(container)
        {
            _emailRepository = emailRepository;
        }

        protected void SignalEmailHost()
        {
            if (_emailRepository.AddedNewMessages)
            {
                _container.Resolve<IEmailSenderSignal>().StartEventProcessing();
            }
        }
    }
}
