/*
 * Common base for widget views; it adds nothing to WidgetSimpleModel.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget
{
    public class WidgetModel : WidgetSimpleModel
    {
    }
}
