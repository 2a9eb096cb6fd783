/*
 * Commits a help desk unit of work in blocking and async forms. It saves the relational data
 * context, then signals the event bus and email host through the base-class helpers, and then
 * saves the reports generator. Because the database save comes first, a failure there throws
 * before any signal is sent or any report is saved.
 */
using System.Threading.Tasks;
using Tallarel.Core.App;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.Utils.Email;
using Tallarel.Helpdesk.DataContext;
using Tallarel.Helpdesk.ReportsGeneratorHost;
using Castle.Windsor;

namespace Tallarel.nVision.Web.Helpdesk
{
    public class UnitOfWorkImpl : UnitOfWorkWithEmailHost, Tallarel.Helpdesk.UnitOfWork.IUnitOfWork
    {
        private readonly RdbmsDataContext _rdbmsDataContext;
        private readonly IReportsGenerator _reportsGenerator;

        public UnitOfWorkImpl(
            IWindsorContainer container,
            RdbmsDataContext rdbmsDataContext,
            IEmailRepository emailRepository,
            IReportsGenerator reportsGenerator) : base(container, emailRepository)
        {
            _rdbmsDataContext = rdbmsDataContext;
            _reportsGenerator = reportsGenerator;
        }

        /// <summary>
        /// Resolved from the container on every access as the help desk bus type, not held in a
        /// field.
        /// </summary>
        public override ICoreEventBus EventBus => _container.Resolve<Tallarel.HelpDesk.Domain.IEventBus>();

        public override void SaveChanges()
        {
            _rdbmsDataContext.SaveChanges();
            SignalEventBus();
            SignalEmailHost();
            // Blocks until the report save finishes; Wait rethrows a failure wrapped in an
            // AggregateException.
            _reportsGenerator.SaveChangesAsync().Wait();
        }

        public override async Task SaveChangesAsync()
        {
            await _rdbmsDataContext.SaveChangesAsync();
            SignalEventBus();
            SignalEmailHost();
            await _reportsGenerator.SaveChangesAsync();
        }
    }
}
