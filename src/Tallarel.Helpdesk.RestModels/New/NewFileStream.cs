/*
 * Property bag holding a file string, a receiver id and a size stored as a long.
 */
namespace Tallarel.Helpdesk.RestModels.New
{
    public class NewFileStream
    {
        public string File { get; set; }
        public int ReceiverId { get; set; }
        public long Size { get; set; }
    }
}
