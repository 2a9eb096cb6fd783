/*
 * Records one user's duration on a unified application and whether that usage is flagged as an
 * exception.
 */
namespace Tallarel.BusinessView.DomainModel
{
    public class UnifiedApplicationActivity
    {
        public UnifiedApplication Application { get; set; }
        public int Duration { get; set; }
        public bool IsException { get; set; }
        public int UserId {get; set; }
    }
}
