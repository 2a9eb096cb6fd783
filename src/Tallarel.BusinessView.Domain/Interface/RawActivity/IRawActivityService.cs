using Tallarel.BusinessView.Domain.Model.RawActivity;



namespace Tallarel.BusinessView.Domain.Interface.RawActivity
{
    /// <summary>
    /// Service providing processing status of raw activity
    /// </summary>
    public interface IRawActivityService
    {
        /// <summary>
        /// Gets processing status of raw application activity
        /// </summary>
        ProcessingStatus GetApplicationProcessingStatus();

        /// <summary>
        /// Gets processing status of raw website activity
        /// </summary>
        ProcessingStatus GetWebsiteProcessingStatus();
    }
}
