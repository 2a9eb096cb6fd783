/*
 * Exposes the version of the default category patterns and a method that applies the default
 * category and application patterns.
 */
using System;

namespace Tallarel.BusinessView.Patterns.Service
{
    public interface IDefaultCategoryService
    {
        Version CategoriesPatternsVersion { get; }
        void ApplyDefaultCategoriesAndApplicationPatters();
    }
}
