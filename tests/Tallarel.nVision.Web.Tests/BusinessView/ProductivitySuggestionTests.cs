/*
 * Checks that accepting one of three waiting suggestions for the same application, with
 * conflicting ones to be rejected, changes the application's productivity. It also checks that
 * only the suggestion with a different level is rejected, while a second suggestion for the same
 * level stays waiting. The suggestions are saved through the module's context before the service
 * is built over that same context. The bus events the service raises are then read back in
 * insertion order.
 */
using System;
using System.Linq;
using Tallarel.BusinessView.Application.ProductivitySuggestions;
using Tallarel.BusinessView.Applications.DomainEvents;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.ProductivitySuggestions;
using Tallarel.BusinessView.ProductivitySuggestions;
using Tallarel.BusinessView.ProductivitySuggestions.DomainEvents;
using Tallarel.BusinessView.Settings;
using Tallarel.BusinessView.Users.RemoteModuleAdapters;
using Xunit;

namespace Tallarel.nVision.Web.Tests.BusinessView
{
    /// <summary>
    /// Users suggest productivity levels for applications; an administrator accepts or rejects them.
    /// </summary>
    public class ProductivitySuggestionTests : IClassFixture<BusinessViewDatabase>
    {
        private readonly BusinessViewDatabase _database;

        public ProductivitySuggestionTests(BusinessViewDatabase database)
        {
            _database = database;
        }

        [Fact]
        public void AcceptingASuggestionSetsTheLevelAndRejectsTheConflictingOnes()
        {
            using (var module = new BusinessViewModule(_database, groupId: 30, userIds: new[] { 301, 302 }))
            {
                var browser = module.Application("browser", ProductivityLevel.Neutral, null);
                var requester = module.Users.Get(302);
                // Local factory: every suggestion targets the same browser application and
                // requester 302 and starts as Waiting, so they differ only in the suggested level
                // and their new Guid ids.
                ApplicationProductivitySuggestion Suggest(ProductivityLevel level) => new ApplicationProductivitySuggestion
                {
                    Id = Guid.NewGuid(), Application = browser, Requester = requester, SuggestedProductivity = level,
                    Status = ProductivitySuggestionStatus.Waiting, CreationDateTime = DateTime.UtcNow
                };
                var productive = Suggest(ProductivityLevel.Productive);
                var unproductive = Suggest(ProductivityLevel.UnProductive);
                var productiveAgain = Suggest(ProductivityLevel.Productive);
                module.Context.ProductivitySuggestions.AddRange(new[] { productive, unproductive, productiveAgain });
                // Saved first so the repository the service builds over this context finds the
                // three suggestions in the database.
                module.Context.SaveChanges();

                var service = new ProductivitySuggestionService(new ProductivitySuggestionRepository(module.Context),
                    module.Applications, module.Websites, module.Origin, new UserService(null, module.Users),
                    new SettingsService(module.Context, module.EventBus, module.Origin), null, module.EventBus);
                // With rejectConflicted set, unproductive (a different level) is expected to turn
                // Rejected, while productiveAgain, which agrees with the accepted level, stays
                // Waiting.
                service.SetStatus(productive.Id, ProductivitySuggestionStatus.Accepted, "agreed", rejectConflicted: true);
                // Persists the status changes and the raised bus events; the BusEvents query below
                // reads the database, not unsaved entities.
                module.Context.SaveChanges();

                Assert.Equal(ProductivityLevel.Productive, module.Applications.Get(browser.Id).Productivity);
                // The processing user is expected to be 301, not the requester 302.
                Assert.Equal((ProductivitySuggestionStatus.Accepted, "agreed", 301), (productive.Status, productive.ProcessingUserComment, productive.ProcessingUser.Id));
                Assert.Equal((ProductivitySuggestionStatus.Rejected, 301), (unproductive.Status, unproductive.ProcessingUser.Id));
                Assert.Equal(ProductivitySuggestionStatus.Waiting, productiveAgain.Status);
                // DomainEventType holds more than the type name; keeping the text before the first
                // comma leaves the full name to compare. Ordering by Id checks that the events
                // were raised as accepted, rejected, then productivity changed.
                Assert.Equal(new[] { typeof(ProductivitySuggestionAccepted).FullName, typeof(ProductivitySuggestionRejected).FullName, typeof(ApplicationProductivityChanged).FullName },
                    module.Context.BusEvents.OrderBy(e => e.Id).ToList().Select(e => e.DomainEventType.Split(',')[0]));
            }
        }
    }
}
