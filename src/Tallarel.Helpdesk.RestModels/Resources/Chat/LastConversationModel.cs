/*
 * Paging values; Limit is nullable, and Offset defaults to 0.
 */
namespace Tallarel.Helpdesk.RestModels.Resources.Chat
{
    public class LastConversationModel
    {
        public int? Limit { get; set; }
        public int Offset { get; set; }
    }
}
