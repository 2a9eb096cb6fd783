/*
 * Round-trips a method call through JsonMessageSerializer. Serialize writes JSON tagged
 * "msg":"method", and Deserialize returns a MethodMessage with the same Id and method name.
 * DeserializeParams then turns the raw parameters back into the CLR types given to it, in call
 * order.
 */
using System;
using Tallarel.Courier.Internals;
using Tallarel.Courier.Internals.Messages;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Courier
{
    public class JsonMessageSerializerTests
    {
        [Fact]
        public void MethodCallCrossesTheWireWithItsIdAndTypedParameters()
        {
            var serializer = new JsonMessageSerializer();
            var sent = new MethodMessage("users.getUser", new object[] { 7, new DateTime(2026, 1, 2) });

            var json = serializer.Serialize(sent);
            var received = Assert.IsType<MethodMessage>(serializer.Deserialize(json));
            // The types are listed in parameter order, so the int and the DateTime come back as
            // those types rather than as raw JSON values.
            var parameters = serializer.DeserializeParams(received.Params, new[] { typeof(int), typeof(DateTime) });

            Assert.Contains("\"msg\":\"method\"", json);
            Assert.Equal(sent.Id, received.Id);
            Assert.Equal("users.getUser", received.Method);
            Assert.Equal(new object[] { 7, new DateTime(2026, 1, 2) }, parameters);
        }
    }
}
