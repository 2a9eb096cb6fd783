/*
 * Trims message text and cuts it to at most a given number of characters, 100 by default.
 */
namespace Tallarel.Helpdesk.Chat
{
    public class PrivateMessageHelper
    {
        public const int DefaultTruncateLength = 100;

        public const int ConversationContentTruncateLength = 1500;

        public static string Truncate(string fullContent, int length = DefaultTruncateLength)
        {
            if(string.IsNullOrEmpty(fullContent))
                return string.Empty;

            var memberContentTrimmed = fullContent.Trim();

            // Length is counted after trimming: "  abcd " with length 3 gives "abc". Null or empty
            // input gives an empty string.
            return memberContentTrimmed.Length > length ?
                memberContentTrimmed.Substring(0, length) :
                memberContentTrimmed;
        }
    }
}
