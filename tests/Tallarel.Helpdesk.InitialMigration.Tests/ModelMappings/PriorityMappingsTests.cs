/*
 * Checks that PriorityMappings returns the priority added for a known id and falls back to the one
 * marked Default for an id it never got or for null.
 */
using Tallarel.Helpdesk.InitialMigration.ModelMappings;
using Tallarel.Helpdesk.InitialMigration.WriteModel;
using Xunit;

namespace Tallarel.Helpdesk.InitialMigration.Tests.ModelMappings
{
    public class PriorityMappingsTests
    {
        [Fact]
        public void KnownIdsMapToTheirPriorityAndUnknownOrMissingIdsToTheDefault()
        {
            var mappings = new PriorityMappings();
            var low = new Priority { Name = "Low" };
            var normal = new Priority { Name = "Normal", Default = true };
            mappings.AddMapping(1, low);
            mappings.AddMapping(2, normal);

            Assert.Same(low, mappings.MapPriority(1));
            // 99 was never added, so the Default flag on normal decides.
            Assert.Same(normal, mappings.MapPriority(99));
            Assert.Same(normal, mappings.MapPriority(null));
        }
    }
}
