/*
 * Fetches helpdesk categories through the static HubProvider and casts each untyped reply to its
 * expected type; a reply of another type makes the cast throw InvalidCastException.
 */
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
            // Only the Data collection of the reply is returned.
            return ((Categories)HubProvider.Get(new CategoryById(categoryIds))).Data;
        }

        public CategoriesTree GetCategoriesTree()
        {
            return (CategoriesTree)HubProvider.Get(new CategoriesTreeModel());
        }
    }
}
