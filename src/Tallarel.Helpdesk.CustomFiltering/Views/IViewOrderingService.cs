namespace Tallarel.Helpdesk.CustomFiltering.Views
{
    using System;

    public interface IViewOrderingService
    {
        /// <summary>
        ///     Putting the an existing views after any other Custom view
        /// </summary>
        /// <param name="userId">User id</param>
        /// <param name="putThis">When user makes drag-n-drop this is the thing ad it was</param>
        /// <param name="afterThat">After what's this view is put</param>
        void PutAfter(int userId, Guid putThis, Guid afterThat);

        /// <summary>
        /// Moves the view to the front of the user's order.
        /// </summary>
        void PutFirst(int userId, Guid viewId);
    }
}
