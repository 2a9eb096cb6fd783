/*
 * Returns one version of a script as a detail DTO, or null when the DTO cannot be built. The
 * script and version are looked up through a repository call that includes deleted scripts. User
 * scripts are mapped straight from the stored version, while other sources need their content from
 * the predefined script service.
 */
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Scripts.App.Repositories;
using Tallarel.nVisionDotNet.Scripts.App.Scripts.Repositories.Mappings;
using Tallarel.nVisionDotNet.Scripts.App.Services.PredefinedScripts;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Models;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Queries;
using MediatR;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Queries;

public sealed class GetScriptVersionByIdQueryHandler
    : IQueryHandler<GetScriptVersionByIdQuery, ScriptVersionDetailDto>,
      IRequestHandler<GetScriptVersionByIdQuery, ScriptVersionDetailDto>
{
    #region Public constructor(s)

    public GetScriptVersionByIdQueryHandler(
        IScriptRepository repository,
        IPredefinedScriptService predefinedScriptService)
    {
        _repository = repository;
        _predefinedScriptService = predefinedScriptService;
    }

    #endregion

    #region IRequestHandler<GetScriptVersionByIdQuery, ScriptVersionDetailDto> implementation

    public async Task<ScriptVersionDetailDto?> Handle(
        GetScriptVersionByIdQuery request,
        CancellationToken cancellationToken)
    {
        var (script, version) =
            await _repository.GetByIdEvenIfDeletedAsync(request.Id, request.VersionNumber, cancellationToken);
        if (script is null || version is null)
        {
            return null;
        }

        // User scripts are mapped directly from the loaded version. Every other source falls
        // through to the predefined script service for its content.
        if (script.Source == Domain.Models.ScriptSource.User)
        {
            return script.MapToVersionDetailDto(version);
        }

        // BuiltIn: load content for the requested version number
        var content = script.PublishedVersionNumber.HasValue
            ? await _predefinedScriptService.GetScriptContentAsync(
                script.Id,
                request.VersionNumber,
                script.Source,
                script.BuiltinScriptAuthor ?? string.Empty)
            : null;
        // Content is fetched only when the script has a published version number, using the
        // requested version number, the source and the author (an empty string when there is
        // none). If there is no published version, or the service returns null, the handler
        // returns null rather than a DTO without content.
        if (content is null)
        {
            return null;
        }

        return script.MapBuiltInToDetailDto(version, content);
    }

    #endregion

    #region Private fields

    private readonly IScriptRepository _repository;
    private readonly IPredefinedScriptService _predefinedScriptService;

    #endregion
}
