/*
 * Runs ticket and chat searches against PostgreSQL through the HelpdeskDatabase class fixture. The
 * fixture holds seeded tickets, chat users and a room, opens contexts, and runs a search service
 * as a given user through Run. Each test takes the seeded records it needs by deconstructing the
 * fixture's tuples and compares the ids or contents that come back. Data a test adds through the
 * fixture stays for the later tests of the class.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Migrations;
using System.Linq;
using System.Reflection;
using Castle.DynamicProxy;
using Castle.MicroKernel.Lifestyle;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Npgsql;
using Tallarel.Core.Domain.Interface.Settings;
using Tallarel.Core.Domain.Model.Courier.Settings.License;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Core.Domain.Model.Utils.Settings;
using Tallarel.Helpdesk.Application.Search;
using Tallarel.Helpdesk.Chat;
using Tallarel.Helpdesk.DataContext;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Chat.PrivateMessages;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.Helpdesk.DomainModel.CustomFields;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Tickets;
using Tallarel.HelpDesk.Domain;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// Ticket and chat search on PostgreSQL, through the services as the search installer
    /// registers them: full-text prefix matching for plain words, LIKE for words with special
    /// characters, every word of the phrase required.
    /// </summary>
    public class HelpdeskSearchTests : IClassFixture<HelpdeskDatabase>
    {
        /// <summary>
        /// One fixture is shared by all tests of this class, so the custom fields added in one test
        /// are still present in the others.
        /// </summary>
        private readonly HelpdeskDatabase _database;

        public HelpdeskSearchTests(HelpdeskDatabase database) => _database = database;

        [Fact]
        public void TicketSearch_FindsEveryWordAsAPrefix_OrTheDisplayNumber()
        {
            var (admin, _, printer, _) = _database.Tickets;

            // Two words are searched, one shorter than the word it must find and one with
            // non-ASCII letters. Only the printer ticket comes back, and Total agrees.
            var found = Search<ITicketSearchService, Ticket>(admin, s => s.SearchForTickets("print Łódź", 0, 10));

            Assert.Equal(new[] { printer.Id }, found.Items.Select(t => t.Id));
            Assert.Equal(1, found.Total);
            // The ticket's display number, given as text, also finds it.
            Assert.Equal(new[] { printer.Id }, Search<ITicketSearchService, Ticket>(admin, s => s.SearchForTickets(printer.DisplayId.ToString(), 0, 10)).Items.Select(t => t.Id));
        }

        [Fact]
        public void TicketSearch_MatchesWordsWithSpecialCharactersAsText_AndShowsAnEndUserOnlyHisOwnTickets()
        {
            var (admin, endUser, printer, network) = _database.Tickets;

            // "gw-m*" contains special characters, so it is matched as text, and it finds only the
            // network ticket.
            Assert.Equal(new[] { network.Id }, Search<ITicketSearchService, Ticket>(admin, s => s.SearchForTickets("gw-m*", 0, 10)).Items.Select(t => t.Id));
            // Every word is required: "printer" alone would match, but with "missing" added
            // nothing does.
            Assert.Empty(Search<ITicketSearchService, Ticket>(admin, s => s.SearchForTickets("printer missing", 0, 10)).Items);
            // Run as the end user, the search returns only the network ticket, which agrees with
            // an end user seeing only his own tickets.
            Assert.Equal(new[] { network.Id }, Search<ITicketSearchService, Ticket>(endUser, s => s.SearchForTickets("lodz", 0, 10)).Items.Select(t => t.Id));
        }

        [Fact]
        public void AdvancedTicketSearch_MatchesATextCustomFieldOnlyInThatField()
        {
            var (admin, _, printer, network) = _database.Tickets;
            // The Room field's Id is only read after SaveChanges below has stored it.
            var room = new CustomTextField(null, "Room", null, CustomFieldVisibility.Public, null, DateTime.UtcNow);
            using (var context = _database.Open())
            {
                // Both tickets get the value "attic", but in different text fields, so the search
                // must tell the fields apart. Find loads the tickets into this context so that the
                // new rows are attached to them.
                context.TicketCustomFields.Add(new TicketCustomField(context.Tickets.Find(printer.Id), room) { TextValue = "attic" });
                context.TicketCustomFields.Add(new TicketCustomField(context.Tickets.Find(network.Id),
                    new CustomTextField(null, "Cable", null, CustomFieldVisibility.Public, null, DateTime.UtcNow)) { TextValue = "attic" });
                context.SaveChanges();
            }

            var found = Search<ITicketSearchService, Ticket>(admin, s => s.AdvancedSearchForTickets(
                new TicketSearchModel { CustomFields = new[] { new CustomFieldSearchModel { CustomFieldId = room.Id, Value = "attic" } } }, 0, 10));

            Assert.Equal(new[] { printer.Id }, found.Items.Select(t => t.Id));
        }

        [Fact]
        public void ChatSearch_FindsPrivateMessagesByContentOrAttachedFileName_NewestFirst_InTheUsersConversationOnly()
        {
            var (anna, bob, carol) = _database.Chat;

            // The order is part of the check: the newest match comes first.
            Assert.Equal(new[] { "Meeting tomorrow", "Report attached" },
                Search<IChatSearchService, PrivateMessage>(anna, s => s.SearchForPrivateMessages(bob.Id, "report", 0, 10)).Items.Select(Content));
            // A hyphenated term finds the message whose attached file name matches, even though
            // its content does not.
            Assert.Equal(new[] { "see file" },
                Search<IChatSearchService, PrivateMessage>(anna, s => s.SearchForPrivateMessages(bob.Id, "invoice-2024", 0, 10)).Items.Select(Content));
            // The same word in Anna's conversation with Carol returns only that conversation's
            // message.
            Assert.Equal(new[] { "Report for Carol" },
                Search<IChatSearchService, PrivateMessage>(anna, s => s.SearchForPrivateMessages(carol.Id, "report", 0, 10)).Items.Select(Content));
        }

        [Fact]
        public void ChatSearch_FindsRoomMessagesOfThatRoomOnly()
        {
            var (anna, _, _) = _database.Chat;

            // The search is limited to the fixture's room by its Id.
            var found = Search<IChatSearchService, MessageEvent>(anna, s => s.SearchForRoomMessages(_database.Room.Id, "server restart", 0, 10));

            Assert.Equal(new[] { "Server restart at noon" }, found.Items.Select(m => m.Content));
        }

        /// <summary>
        /// The cast throws if a result is a PrivateMessage that is not a ConversationMessage.
        /// </summary>
        private static string Content(PrivateMessage message) => ((ConversationMessage)message).Content;

        /// <summary>
        /// TService picks the search service to resolve, and TItem is the type of the items found.
        /// The fixture runs the call as currentUser.
        /// </summary>
        private ISearchResult<TItem> Search<TService, TItem>(User currentUser, Func<TService, ISearchResult<TItem>> search) =>
            _database.Run(currentUser, search);
    }
}
