/*
 * Shared identity, sort order and display text of every categories tree node.
 */
using System;

namespace Tallarel.Helpdesk.Application.Categories
{
    public abstract class CategoriesTreeItemBase
    {
        public Guid Id { get; set; }
        public int Order { get; set; }
        public string Value { get; set; }
    }
}
