/*
 * Property bag holding a file's Data and Name as two strings.
 */
namespace Tallarel.Helpdesk.RestModels.New
{
    public class NewSingleFile
    {
        public string Data { get; set; }
        public string Name { get; set; }
    }
}
