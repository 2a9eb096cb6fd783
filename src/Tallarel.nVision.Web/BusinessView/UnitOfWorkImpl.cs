/*
 * Saves pending changes to the relational data context, then signals the event bus and the email
 * host; the container and email repository are handed to the base class. The event bus is resolved
 * from the container on each read of the property.
 */
using System.Data.Entity;
using System.Threading.Tasks;
using Tallarel.BusinessView.DataContext;
using Tallarel.BusinessView.Domain;
using Tallarel.Core.App;
using Tallarel.Core.Domain.Interface.Utils.Email;
using Castle.Windsor;

namespace Tallarel.nVision.Web.BusinessView
{
    public class UnitOfWorkImpl : UnitOfWorkWithEmailHost
    {
        private readonly RdbmsDataContext _rdbmsDataContext;

        public UnitOfWorkImpl(
            IWindsorContainer container,
            RdbmsDataContext rdbmsDataContext,
            IEmailRepository emailRepository
        ) : base(container, emailRepository)
        {
            _rdbmsDataContext = rdbmsDataContext;
        }

        public override Core.Domain.ICoreEventBus EventBus => _container.Resolve<IEventBus>();

        /// <summary>
        /// The signals follow the database save, so an exception thrown by the save stops both the
        /// event bus and the email host from being signalled.
        /// </summary>
        public override void SaveChanges()
        {
            _rdbmsDataContext.SaveChanges();
            SignalEventBus();
            SignalEmailHost();
        }

        public override async Task SaveChangesAsync()
        {
            await _rdbmsDataContext.SaveChangesAsync();
            SignalEventBus();
            SignalEmailHost();
        }
    }
}
