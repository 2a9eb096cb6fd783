/*
 * A category record holding an id, a name and a deleted flag.
 */
using System;

namespace Tallarel.SecurityDashboard.RestModels.Widget
{
    public class Category
    {
        public bool Deleted { get; set; }

        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}
