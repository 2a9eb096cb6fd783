/*
 * Property bag for a category folder; ParentId is nullable, so a folder can have no parent.
 */
using System;

namespace Tallarel.Helpdesk.RestModels.New
{
    public class NewCategoryFolder
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public Guid? ParentId { get; set; }
    }
}
