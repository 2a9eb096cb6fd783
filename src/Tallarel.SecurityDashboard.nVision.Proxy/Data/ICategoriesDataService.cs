/*
 * Reads categories as a whole tree or as the subset matching given Guid ids, using the EventHub
 * helpdesk response types.
 */
using System;
using System.Collections.Generic;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Data
{
    public interface ICategoriesDataService
    {
        CategoriesTree GetCategoriesTree();
        IEnumerable<Category> GetCategories(Guid[] categoryIds);
    }
}
