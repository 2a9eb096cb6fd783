/*
 * Common shape of category tree nodes; each subclass supplies Type so folders can be told apart
 * from categories.
 */
using System;

namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk
{
    public abstract class CategoryTreeItemBase
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public abstract string Type { get; }
    }
}
