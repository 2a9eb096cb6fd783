namespace Tallarel.Helpdesk.CustomFiltering
{
    /// <summary>
    /// Keeps a user's custom filtering in step with system users being added and removed.
    /// </summary>
    public interface IUserCustomFilteringService
    {
        /// <summary> Event handler for System User add event. </summary>
        /// <param name="userId"> System user's UID. </param>
        void AddUserCustomFiltering(int userId);

        /// <summary> Event handler for System User remove event. </summary>
        /// <param name="userId"> System user's UID. </param>
        void RemoveUserCustomFiltering(int userId);
    }
}
