namespace Tallarel.BusinessView.RestModels.Resources.Groups
{
    /// <summary>
    /// Null or empty GroupIds are not rejected by this shape.
    /// </summary>
    public class GetUsersInGroupCount
    {
        /// <summary>
        /// Gets or sets array of group ids to get the users count.
        /// </summary>
        public int[] GroupIds { get; set; }
    }
}
