/*
 * Wraps an optional total activity time. Null means no figure was provided.
 */
namespace Tallarel.BusinessView.RestModels.User
{
    public class ActivityData
    {
        public int? TotalTime { get; set; }
    }
}
