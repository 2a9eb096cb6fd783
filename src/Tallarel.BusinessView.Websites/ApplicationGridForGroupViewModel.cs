using Tallarel.BusinessView.RestModels.Resources.ActivityExceptions;

namespace Tallarel.BusinessView.Websites
{
    /// <summary>
    /// A grid row for a group or a user, with the activity exception that applies to it there, if any.
    /// </summary>
    public class ApplicationGridForGroupViewModel : ApplicationGridViewModel
    {
        public ActivityException Exception { get; set; }
    }
}
