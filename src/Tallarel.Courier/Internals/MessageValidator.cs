/*
 * Per-type checks applied right after deserialization. Each overload checks, through Require with
 * InvalidMessage as its type argument, that the fields its message needs are non-empty, then
 * returns the same instance. Returning the instance lets a call wrap a deserialization expression
 * directly.
 */
using Tallarel.Core.Domain;
using Tallarel.Courier.Internals.Exceptions;
using Tallarel.Courier.Internals.Messages;

namespace Tallarel.Courier.Internals
{
    internal static class MessageValidator
    {
        public static ConnectMessage Validate(ConnectMessage message)
        {
            Require.NotEmpty<InvalidMessage>(message.Client);
            Require.NotEmpty<InvalidMessage>(message.Client.Type);
            Require.NotEmpty<InvalidMessage>(message.Client.Version);

            return message;
        }

        public static ErrorMessage Validate(ErrorMessage message)
        {
            Require.NotEmpty<InvalidMessage>(message.Reason);

            return message;
        }

        public static FailedMessage Validate(FailedMessage message)
        {
            Require.NotEmpty<InvalidMessage>(message.Error);

            return message;
        }

        public static MethodMessage Validate(MethodMessage message)
        {
            Require.NotEmpty<InvalidMessage>(message.Id);
            Require.NotEmpty<InvalidMessage>(message.Method);

            return message;
        }

        public static PingMessage Validate(PingMessage message)
        {
            Require.NotEmpty<InvalidMessage>(message.Id);

            return message;
        }

        public static PongMessage Validate(PongMessage message)
        {
            Require.NotEmpty<InvalidMessage>(message.PingId);

            return message;
        }

        public static ResultMessage Validate(ResultMessage message)
        {
            Require.NotEmpty<InvalidMessage>(message.Id);
            var hasResult = message.Result != null;
            // An error counts only when both Error and FullException are non-empty. A message with
            // a result and just one of those two fields is still accepted.
            var hasError = !string.IsNullOrEmpty(message.Error) && !string.IsNullOrEmpty(message.FullException);
            // Only a message with both a result and an error is rejected, so a message with
            // neither passes.
            Require.IsFalse<InvalidMessage>(hasResult && hasError);
            return message;
        }
    }
}
