/*
 * Wraps one identifier of any key type so a response can return it.
 */
namespace Tallarel.SecurityDashboard.RestModels
{
    public class ResponseId<TKey>
    {
        public TKey Id { get; set; }
    }
}
