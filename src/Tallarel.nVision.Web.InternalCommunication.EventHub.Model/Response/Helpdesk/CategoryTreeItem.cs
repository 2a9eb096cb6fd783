/*
 * Leaf node of the category tree; Type always reports Category.
 */
namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk
{
    public class CategoryTreeItem : CategoryTreeItemBase
    {
        public override string Type => "Category";
    }
}
