/*
 * Serves read-only application settings under "/settings": the configured logo with a MIME type
 * derived from its file extension, and the full settings mapped to a resource by the presenter.
 * Both routes fetch the settings from the remote settings module on every request, and neither
 * calls RequireAuthentication.
 */
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.RestApi.Presentation;
using Tallarel.Helpdesk.RestModels.Resources;
using Tallarel.Helpdesk.Settings;
using Nancy;
using NVisionSettings = Tallarel.Helpdesk.Settings.NVisionSettings;

namespace Tallarel.Helpdesk.RestApi.Modules {
    public class SettingsModule : NancyModule {
        public SettingsModule(ISettingsRemoteModule settingsRemoteModule, IPresenterFacade presenter)
            : base("/settings") {
            Get["/appearance/logo"] = _ => {
                NVisionSettings settings = settingsRemoteModule.Get();
                
                // A missing logo or empty content yields 204 rather than an empty JSON body.
                if (settings.Appearance.Logo == null || string.IsNullOrEmpty(settings.Appearance.Logo.Content)) {
                    return HttpStatusCode.NoContent;
                }

                string content = settings.Appearance.Logo.Content;
                // GetMimeType works from a file name, so a dummy name is built from the lowercased
                // extension, e.g. extension "PNG" gives "x.png".
                string contentType = MimeTypes.GetMimeType("x."+settings.Appearance.Logo.FileExtension.ToLower());

                var logo = new Logo
                               {
                                   ContentType = contentType,
                                   Content = content
                               };

                return Response.AsJson(logo);
            };

            // The empty path answers requests to "/settings" itself.
            Get[""] = _ => {
                NVisionSettings settings = settingsRemoteModule.Get();
                var settingsForVm = presenter.Present<NVisionSettings, Resources.NVisionSettings>(settings);
                return Response.AsJson(settingsForVm);
            };
        }
    }
}
