using System;
using System.Collections.Generic;
using Tallarel.nVision.Web.InternalCommunication.EventHub;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request.Helpdesk;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Data
{
    public class CategoriesDataService : ICategoriesDataService
    {
        public IEnumerable<Category> GetCategories(Guid[] categoryIds)
        {
            // The hub reply is cast directly. A reply of another type throws InvalidCastException
            // instead of yielding null.
            var categories = ((Categories)HubProvider.Get(new CategoryById(categoryIds))).Data;
            return categories;
        }

        public CategoriesTree GetCategoriesTree()
        {
            // Same direct cast as for categories, so an unexpected reply type throws.
            var tree = (CategoriesTree)HubProvider.Get(new CategoriesTreeModel());
            return tree;
        }
    }
}
