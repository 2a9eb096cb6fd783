using Tallarel.SecurityDashboard.DomainModel.Dashboard;

namespace Tallarel.SecurityDashboard.RestApi.Serialization
{
    /// <summary>
    /// Converts a sorting string to the corresponding widget-specific model.
    /// </summary>
    public interface IWidgetOrderingConverter
    {
        /// <summary>
        /// Converts a sorting string to the widget-specific model.
        /// </summary>
        /// <param name="widget">The widget to be created/modified.</param>
        /// <param name="sortingString">The sorting string.</param>
        /// <returns>The widget-specific model.</returns>
        object Convert(Widget widget, string sortingString);
    }
}
