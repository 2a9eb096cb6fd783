/*
 * Reads JSON for the base type NewMetricCondition through InheritanceConverter. Its "type"
 * discriminator chooses the subtype: "TicketPriority" yields NewTicketPriority with the Guid in
 * Argument. StringEnumConverter lets the operator be given by name ("IsEqual"). An unknown
 * discriminator must throw JsonSerializationException.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.nVision.Web.RestApi.Serialization;
using Xunit;

namespace Tallarel.nVision.Web.Tests.RestApi
{
    public class InheritanceConverterTests
    {
        /// <summary>
        /// Shared by both tests. Both converters must be present, or the enum name cannot parse.
        /// </summary>
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            Converters = { new InheritanceConverter(), new StringEnumConverter() }
        };

        [Fact]
        public void BaseTypeIsReadAsTheSubtypeItsDiscriminatorNames()
        {
            var id = Guid.NewGuid();

            var condition = JsonConvert.DeserializeObject<NewMetricCondition>(
                $"{{\"type\":\"TicketPriority\",\"operator\":\"IsEqual\",\"argument\":[\"{id}\"]}}", Settings);

            var priority = Assert.IsType<NewTicketPriority>(condition);
            Assert.Equal(new[] { id }, priority.Argument);
        }

        [Fact]
        public void UnknownDiscriminatorIsRejected()
        {
            Assert.Throws<JsonSerializationException>(() =>
                JsonConvert.DeserializeObject<NewMetricCondition>("{\"type\":\"Weather\"}", Settings));
        }
    }
}
