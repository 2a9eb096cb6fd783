/*
 * Builds absolute links from configured endpoints. Front-end links combine FrontEnd_Endpoint with
 * a hash route. Each route starts with '/', so it replaces any path on the endpoint: an endpoint
 * ending in /app still yields /#/login at the host root.
 */
using Tallarel.Core.App;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.DomainModel.Tickets;
using System;

namespace Tallarel.Helpdesk.Email.Url;

public class UrlGenerator(ICoreModuleConfig config)
{
    private readonly ICoreModuleConfig _config = config;

    public Uri GetAbsenceUrl() => new(_config.FrontEnd_Endpoint, "/#/absences");

    public Uri GetActivationUrl(string activationToken) => new(_config.FrontEnd_Endpoint, $"/#/register?token={activationToken}");

    public Uri GetArticleUrl(Article article) => new(_config.FrontEnd_Endpoint, $"/#/knowledge-base/view/{article.DisplayId}");

    public Uri GetFileUrl(File file)
    {
        // Ensures a trailing slash so the string built below reads .../api/files/... rather than
        // .../apifiles/... when the endpoint ends in /api.
        var restApiEndpoint = _config.RestApi_Endpoint.OriginalString.EndsWith("/") ? 
            _config.RestApi_Endpoint : new Uri(_config.RestApi_Endpoint?.ToString() + "/", UriKind.Absolute);

        // Plain string interpolation, not relative-Uri resolution, so the endpoint's full path is
        // kept ahead of files/.
        return new Uri($"{restApiEndpoint}files/{file.Id:N}/{file.Name}");
    } 

    public Uri GetLoginUrl() => new(_config.FrontEnd_Endpoint, "/#/login");

    public Uri GetTicketUri(Ticket ticket) => new(_config.FrontEnd_Endpoint, $"/#/helpdesk/details/{ticket.DisplayId}");

    public Uri SetNewPasswordUrl(string resetPasswordToken) => new(_config.FrontEnd_Endpoint, $"/#/set-new-password/{resetPasswordToken}");
    
    public Uri GetActivityLogUrl() => new(_config.FrontEnd_Endpoint, "/#/activity-log");
}
