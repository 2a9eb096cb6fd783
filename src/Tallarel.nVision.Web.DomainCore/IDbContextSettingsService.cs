namespace Tallarel.nVision.Web.DomainCore
{
    /// <summary>
    /// Settings of the data context of the current scope, for bulk work such as the custom
    /// filtering initializers.
    /// </summary>
    public interface IDbContextSettingsService
    {
        /// <summary>
        /// Stops the context from detecting changes on its own for the rest of the scope.
        /// </summary>
        void DisableChangeDetection();
    }
}
