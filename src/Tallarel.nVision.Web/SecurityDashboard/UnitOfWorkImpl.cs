/*
 * Commits a security dashboard unit of work, in blocking and async forms, by saving the relational
 * data context and then signalling the event bus; if the save throws, no signal is sent.
 */
using System.Threading.Tasks;
using Tallarel.Core.App;
using Tallarel.Core.Domain;
using Tallarel.SecurityDashboard.DataContext;
using Castle.Windsor;

namespace Tallarel.nVision.Web.SecurityDashboard
{
    public class UnitOfWorkImpl : UnitOfWork
    {
        private readonly RdbmsDataContext _rdbmsDataContext;

        public UnitOfWorkImpl(
            IWindsorContainer container, 
            RdbmsDataContext rdbmsDataContext) : base(container)
        {
            _rdbmsDataContext = rdbmsDataContext;
        }

        /// <summary>
        /// Resolved from the container on each access as the security dashboard's own bus type.
        /// </summary>
        public override ICoreEventBus EventBus => _container.Resolve<Tallarel.SecurityDashboard.Domain.IEventBus>();

        public override void SaveChanges()
        {
            _rdbmsDataContext.SaveChanges();
            SignalEventBus();
        }

        public override async Task SaveChangesAsync()
        {
            await _rdbmsDataContext.SaveChangesAsync();
            SignalEventBus();
        }
    }
}
