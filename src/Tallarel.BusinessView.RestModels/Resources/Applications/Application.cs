using Tallarel.BusinessView.DomainModel;
using ProductivityLevel = Tallarel.BusinessView.RestModels.Resources.Applications.ProductivityLevel;

namespace Tallarel.BusinessView.RestModels.Resources.Applications
{
    /// <summary>
    /// Application or website as shown in activity lists. The alias above makes Productivity use
    /// this namespace's ProductivityLevel rather than the one in DomainModel, which is also
    /// imported.
    /// </summary>
    public class Application
    {
        /// <summary>
        ///     Application Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        ///     Application type
        /// </summary>
        public ApplicationType ApplicationType { get; set; }

        /// <summary>
        ///     The Friendly name of the application.
        /// </summary>
        public string FriendlyName { get; set; }

        /// <summary>
        ///     Is application has icon
        /// </summary>
        public bool HasIcon { get; set; }

        /// <summary>
        ///     Productivity level of the title
        /// </summary>
        public ProductivityLevel Productivity { get; set; }
    }
}
