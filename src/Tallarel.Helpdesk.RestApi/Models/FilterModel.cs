/*
 * Request model holding only a subject string used for filtering.
 */
namespace Tallarel.Helpdesk.RestApi.Models
{
    public class FilterModel
    {
        public string Subject { get; set; }
    }
}
