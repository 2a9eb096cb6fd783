using System.ComponentModel.DataAnnotations;

namespace Tallarel.BusinessView.RestModels.Resources.Productivity
{
    /// <summary>
    /// Row within a group view. The two flags tell an exception set for the group itself apart from
    /// one that only some members hold.
    /// </summary>
    public class ApplicationActivityDetailsInGroup: ApplicationActivityDetails
    {
        /// <summary>
        /// Is in exceptions of one or more users in a given group
        /// </summary>
        [Required]
        public bool IsExceptionByOtherMembers { get; set; }

        /// <summary>
        ///  Is in exceptions in a given group
        /// </summary>
        [Required]
        public bool IsExceptionInGroup { get; set; }
    }
}
