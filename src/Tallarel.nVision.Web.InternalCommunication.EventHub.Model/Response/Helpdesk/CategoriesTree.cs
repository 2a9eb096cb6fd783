/*
 * Response holding the top level of the category tree as mixed folder and category nodes.
 */
using System.Collections.Generic;

namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk
{
    public class CategoriesTree : IResponse
    {
        public List<CategoryTreeItemBase> Data { get; set; }
    }
}
