/*
 * Resolves one script by id into a detail DTO, or null when there is nothing to show. It loads the
 * script together with its category and its published version (with that version's publishing
 * user) in one repository call, then branches on the script's source. User scripts are mapped from
 * stored data, and a caller whose script role is admin also gets the current draft version with
 * its creator. Scripts of any other source take their content from the predefined script service,
 * keyed by id, published version number, source and built-in author.
 */
using Tallarel.nVisionDotNet.Common.App;
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Common.App.Repositories.Include;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Interoperability.Domain.Enums;
using Tallarel.nVisionDotNet.Scripts.App.Extensions;
using Tallarel.nVisionDotNet.Scripts.App.Repositories;
using Tallarel.nVisionDotNet.Scripts.App.Scripts.Repositories;
using Tallarel.nVisionDotNet.Scripts.App.Scripts.Repositories.Mappings;
using Tallarel.nVisionDotNet.Scripts.App.Services.PredefinedScripts;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Models;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Queries;
using Tallarel.nVisionDotNet.Scripts.Domain.Models;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Interoperability;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Queries;

public sealed class GetScriptByIdQueryHandler : IQueryHandler<GetScriptByIdQuery, ScriptDetailDto>
{
    private IScriptRepository _repository;
    private CallContext _callContext;
    private IPredefinedScriptService _predefinedScriptService;

    public GetScriptByIdQueryHandler(
        IScriptRepository repository,
        CallContext callContext,
        IPredefinedScriptService predefinedScriptService
        )
    {
        _repository = repository;
        _callContext = callContext;
        _predefinedScriptService = predefinedScriptService;
    }

    /// <summary>
    /// Returns null in three cases: no script with the id exists, a non-user script has no
    /// published version number, or the predefined service returns no content for it.
    /// </summary>
    public async Task<ScriptDetailDto?> Handle(GetScriptByIdQuery request, CancellationToken cancellationToken)
    {
        Script script = await _repository.GetByIdAsync(
            request.Id,
            [
                new IncludeSingle<Script, Domain.Models.Categories.ScriptCategory>(e => e.Category),
                new IncludeSingle<Script, Domain.Models.Versions.ScriptVersion>(e => e.PublishedVersion)
                    .ThenInclude(e => e.PublishedByUser)
            ],
            cancellationToken
        );

        if (script is null)
            return null;

        if (script.Source == ScriptSource.User)
        {
            // Stays null for non-admin callers, so the mapping receives no draft and the detail
            // carries only published data.
            Domain.Models.Versions.ScriptVersion? draftVersion = null;
            // Drafts are fetched only for the admin role; the specification limits the search to
            // this script's draft versions, and the creating user is included for the mapping.
            if (_callContext.GetUserRoleScript() == UserRoleScript.Admin)
            {
                draftVersion = await _repository.GetVersionFirstOrDefaultAsync(
                    new ScriptVersionSpecification
                    {
                        ScriptId = request.Id,
                        OnlyDraft = true
                    },
                    new IIncludeTreeExpression<Domain.Models.Versions.ScriptVersion>[]
                    {
                        new IncludeSingle<Domain.Models.Versions.ScriptVersion, Domain.Models.Interoperability.User>(e => e.CreatedByUser)
                    },
                    cancellationToken
                );
            }

            return ScriptMappings.MapToDetailDto(script, draftVersion);
        }

        // Built-in script: load its content from the predefined script service.
        string? scriptContent = script.PublishedVersionNumber.HasValue
            ? await _predefinedScriptService.GetScriptContentAsync(
                script.Id,
                script.PublishedVersionNumber.Value,
                script.Source,
                script.BuiltinScriptAuthor ?? string.Empty)
            : null;

        // A built-in script with no retrievable content is treated as not found rather than mapped
        // with empty content.
        return scriptContent == null
            ? null
            : ScriptMappings.MapBuiltInToDetailDto(script, scriptContent);
    }
}
