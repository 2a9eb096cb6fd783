/*
 * Response holding a flat list of categories, including their deleted flag.
 */
using System.Collections.Generic;

namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk
{
    public class Categories : IResponse
    {
        public List<Category> Data { get; set; }
    }
}
