/*
 * Checks that a UnitOfWork dispatches commands and queries to the handler classes registered in
 * its container, and refuses a command that has no handler. TestUnitOfWork stubs out the event bus
 * and saving, so only dispatch is exercised.
 */
using System;
using System.Threading.Tasks;
using Castle.Windsor;
using Tallarel.Core.App;
using Tallarel.Core.Domain;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Core
{
    public class RenameTicket : ICommand
    {
        public string Subject { get; set; }
    }

    public class CountTickets : IQuery<int>
    {
    }

    public class RenameTicketHandler : ICommandHandler<RenameTicket>
    {
        /// <summary>
        /// Static so the test can see which subject reached the handler instance the container
        /// created.
        /// </summary>
        public static string LastSubject;

        public Task<bool> HandleCommand(RenameTicket cmd)
        {
            LastSubject = cmd.Subject;
            // Returns false for a null subject, which the second command in the test relies on.
            return Task.FromResult(cmd.Subject != null);
        }
    }

    public class CountTicketsHandler : IQueryHandler<CountTickets, int>
    {
        public Task<int> HandleQuery(CountTickets query) => Task.FromResult(3);
    }

    public class TestUnitOfWork : UnitOfWork
    {
        public TestUnitOfWork(IWindsorContainer container) : base(container)
        {
        }

        public override ICoreEventBus EventBus => null;

        public override void SaveChanges()
        {
        }

        public override Task SaveChangesAsync() => Task.CompletedTask;
    }

    public class UnitOfWorkTests
    {
        private readonly TestUnitOfWork _unitOfWork;

        public UnitOfWorkTests()
        {
            var container = new WindsorContainer();
            // The first test expects the handlers above to be found through this registration.
            container.RegisterCommands<UnitOfWorkTests>();
            _unitOfWork = new TestUnitOfWork(container);
        }

        [Fact]
        public async Task CommandsAndQueries_RunThroughTheHandlersOfTheRegisteredAssembly()
        {
            Assert.True(await _unitOfWork.ExecuteCommand(new RenameTicket { Subject = "Printer" }));
            Assert.Equal("Printer", RenameTicketHandler.LastSubject);
            Assert.False(await _unitOfWork.ExecuteCommand(new RenameTicket()));
            Assert.Equal(3, await _unitOfWork.GetQueryResult<CountTickets, int>(new CountTickets()));
        }

        [Fact]
        public async Task ACommandWithoutHandler_IsRefused()
        {
            // UnhandledCommand has no handler class, so the unit of work is expected to throw
            // NotImplementedException.
            await Assert.ThrowsAsync<NotImplementedException>(() => _unitOfWork.ExecuteCommand(new UnhandledCommand()));
        }

        private class UnhandledCommand : ICommand
        {
        }
    }
}
