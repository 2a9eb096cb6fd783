/*
 * Checks that a contract resolver built over a Windsor container lets a property whose type
 * implements IEntity<int> be read from JSON either as its id string or as a full object. The id
 * string is turned into an entity by whatever IEntityFromPrimitiveConverter<T> the container holds
 * for that type. Attachment and NewComment are the model, and AttachmentFromId is the converter.
 * The second test shows that an id string for a type with no registered converter fails with
 * InvalidOperationException.
 */
using System.Collections.Generic;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Newtonsoft.Json;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.RestApi.Serialization.ToEntityConverters;
using Tallarel.nVision.Web.RestApiHost;
using Xunit;

namespace Tallarel.nVision.Web.Tests.RestApi
{
    public class Attachment : IEntity<int>
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class NewComment
    {
        public Attachment Main { get; set; }
        public List<Attachment> Others { get; set; }
    }

    /// <summary>
    /// The reader overloads cast the reader's current value to string and delegate to
    /// Convert(string). int.Parse("7") gives Id 7 and Name "stored 7", and that prefix tells a
    /// converted entity from one sent whole.
    /// </summary>
    public class AttachmentFromId : IEntityFromPrimitiveConverter<Attachment>
    {
        public Attachment Convert(JsonReader reader, JsonSerializer serializer) => Convert((string)reader.Value);
        public Attachment Convert(string input) => new Attachment { Id = int.Parse(input), Name = "stored " + input };
        public object ConvertToObject(JsonReader reader, JsonSerializer serializer) => Convert(reader, serializer);
        public object ConvertToObject(string input) => Convert(input);
    }

    /// <summary>
    /// The contract resolver the module bootstrappers give the JSON formatter.
    /// </summary>
    public class CustomContractResolverTests
    {
        [Fact]
        public void EntityMayComeAsItsIdOrAsItself()
        {
            using (var container = new WindsorContainer())
            {
                // Registered under the closed interface for Attachment. This is the only component
                // in the container.
                container.Register(Component.For<IEntityFromPrimitiveConverter<Attachment>>().ImplementedBy<AttachmentFromId>());
                var settings = new JsonSerializerSettings { ContractResolver = new CustomContractResolver(container) };

                // Trace: "main":"7" goes through the converter and gives "stored 7". In "others",
                // "8" is converted, while {"id":9,"name":"sent"} is read as a plain object. The
                // list keeps JSON order, so the names are "stored 8" and then "sent".
                var comment = JsonConvert.DeserializeObject<NewComment>(
                    "{\"main\":\"7\",\"others\":[\"8\",{\"id\":9,\"name\":\"sent\"}]}", settings);

                Assert.Equal("stored 7", comment.Main.Name);
                Assert.Equal(new[] { "stored 8", "sent" }, comment.Others.ConvertAll(a => a.Name));
            }
        }

        [Fact]
        public void IdOfAnEntityWithoutAConverterIsRejected()
        {
            using (var container = new WindsorContainer())
            {
                // The container is empty, so no converter exists for Attachment.
                var settings = new JsonSerializerSettings { ContractResolver = new CustomContractResolver(container) };

                Assert.Throws<System.InvalidOperationException>(() =>
                    JsonConvert.DeserializeObject<NewComment>("{\"main\":\"7\"}", settings));
            }
        }
    }
}
