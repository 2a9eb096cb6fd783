/*
 * Looks up script categories through ScriptDbContext and creates any that are missing: a default
 * category, a hidden category for one-time scripts, and categories requested by name.
 * IPredefinedScriptService supplies the names of the two special categories. New or restored
 * categories change only the tracked entities, so they reach the database when the caller saves
 * this context's changes.
 */
using Tallarel.nVisionDotNet.Scripts.App.Repositories;
using Tallarel.nVisionDotNet.Scripts.App.Services.PredefinedScripts;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Categories;
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Repositories;
using MapsterMapper;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Scripts.Infrastructure.DataAccess.Repositories;

public sealed class ScriptCategoryRepository : GenericRepository<ScriptCategory, Guid, ScriptDbContext>, IScriptCategoryRepository
{
    private readonly ScriptDbContext _dbContext;
    private readonly IPredefinedScriptService _predefinedScriptService;

    public ScriptCategoryRepository(IMapper mapper, ScriptDbContext dbContext, IPredefinedScriptService predefinedScriptService) : base(mapper, dbContext)
    {
        _dbContext = dbContext;
        _predefinedScriptService = predefinedScriptService;
    }

    /// <summary>
    /// If several categories are flagged IsDefault, ordering by CreatedDate makes the oldest one
    /// win. Unlike GetOrCreateCategoryAsync, this lookup keeps the context's query filters.
    /// </summary>
    public async Task<ScriptCategory> GetDefaultCategoryAsync(CancellationToken cancellationToken)
    {
        var defaultCategory = await _dbContext.ScriptCategories
            .OrderBy(x => x.CreatedDate)
            .FirstOrDefaultAsync(x => x.IsDefault, cancellationToken);
        if (defaultCategory is not null) return defaultCategory;

        defaultCategory = ScriptCategory.CreateAnonymously(_predefinedScriptService.GetDefaultCategoryName());
        defaultCategory.SetAsDefault();

        await _dbContext.ScriptCategories.AddAsync(defaultCategory, cancellationToken);

        return defaultCategory;
    }

    public async Task<ScriptCategory> GetOneTimeScriptsHiddenCategoryAsync(CancellationToken cancellationToken)
    {
        // No ordering is applied here, so if several categories have OneTimeScripts set, the
        // database decides which one is returned.
        var hiddenCategory = await _dbContext.ScriptCategories.FirstOrDefaultAsync(x => x.OneTimeScripts, cancellationToken);
        if (hiddenCategory is not null) return hiddenCategory;

        hiddenCategory = ScriptCategory.CreateOneTimeScriptsCategory(_predefinedScriptService.GetOnetimeScriptName());

        await _dbContext.ScriptCategories.AddAsync(hiddenCategory, cancellationToken);

        return hiddenCategory;
    }

    public async Task<ScriptCategory> GetOrCreateCategoryAsync(string name, CancellationToken cancellationToken)
    {
        // IgnoreQueryFilters lets a soft-deleted category with this exact name be found and
        // restored, so no second category with the same name is created.
        var category = await _dbContext.ScriptCategories.IgnoreQueryFilters().FirstOrDefaultAsync(x => x.Name == name, cancellationToken);
        if (category is not null)
        {
            if (category.SoftDeleted)
            {
                category.Restore();
            }
            return category;
        }

        category = ScriptCategory.CreateAnonymously(name);
        await _dbContext.ScriptCategories.AddAsync(category, cancellationToken);

        return category;
    }
}
