/*
 * Exposes the category, folder and label sets of an Entity Framework context. GetAll loads
 * categories by id and throws unless every requested id matches a row.
 */
using Tallarel.Helpdesk.DomainModel;
using System.Data.Entity;
using Tallarel.Helpdesk.DomainModel.CategoryFolder;
using System.Threading.Tasks;
using System.Collections.Generic;
using System;
using System.Linq;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.Categories
{
    public interface ICategoriesContext
    {
        IDbSet<Category> Categories { get; }
        IDbSet<CategoryFolder> CategoryFolders { get; }
        IDbSet<Label> Labels { get; }
    }

    public static class CategoriesContextExtensions
    {
        public static async Task<ICollection<Category>> GetAll(this ICategoriesContext context, ICollection<Guid> ids)
        {
            var categories = await context.Categories.Where(a => ids.Contains(a.Id)).ToListAsync();

            // Only the counts are compared: for ids {a, b} with only a stored, one row comes back
            // and NotFoundException is thrown; a duplicated id in the input also throws.
            if (categories.Count != ids.Count)
            {
                throw new NotFoundException<Category>();
            }

            return categories;
        }
    }
}
