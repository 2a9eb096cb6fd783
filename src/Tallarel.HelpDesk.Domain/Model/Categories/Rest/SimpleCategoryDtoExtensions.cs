/*
 * Maps categories to SimpleCategoryDto objects that carry only the id and name, either one at a
 * time or from a collection into an array.
 */
using System;
using System.Linq;
using Tallarel.Helpdesk.DomainModel;

namespace Tallarel.HelpDesk.Domain.Model.Categories.Rest
{
    public partial class SimpleCategoryDto
    {
    }

    public static class SimpleCategoryDtoExtensions
    {
        public static SimpleCategoryDto ToRest(this Category e)
        {
            return new SimpleCategoryDto
            {
                Id = e.Id,
                Name = e.Name
            };
        }

        public static SimpleCategoryDto[] ToRest(this System.Collections.Generic.ICollection<Category> c)
        {
            if (c != null)
            {
                // Deleted categories are left out, and a null collection yields an empty array
                // rather than null.
                return c.Where(i => !i.Deleted).Select(i => i.ToRest()).ToArray();
            }

            return new SimpleCategoryDto[] { };
        }
    }
}
