/*
 * Flat category entry with its id, name and a deleted flag.
 */
using System;

namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk
{
    public class Category
    {
        public bool Deleted { get; set; }
        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}
