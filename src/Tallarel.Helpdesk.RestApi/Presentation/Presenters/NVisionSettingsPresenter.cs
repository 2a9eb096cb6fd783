/*
 * Assembles the settings resource for clients from the courier settings object and two values read
 * from the local settings service. Three private Present overloads map the user, appearance and
 * password-policy sections. Each overload accepts a null section and falls back to fixed values,
 * so even a null presentable yields an object for every section. The two local settings are
 * fetched on every call and waited on synchronously through Result.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters {
    using Tallarel.Core.Domain.Model.Courier.Settings;
    using Tallarel.Helpdesk.RestModels.Resources;
    using Tallarel.HelpDesk.Domain.Interface.Settings;
    using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
    using System.Web;

    public class NVisionSettingsPresenter : IPresenter<Tallarel.Core.Domain.Model.Courier.Settings.NVisionSettings, Tallarel.Helpdesk.RestModels.Resources.NVisionSettings> {
        private readonly ILocalSettingsService _localSettingsService;

        public NVisionSettingsPresenter(ILocalSettingsService localSettingsService) {
            _localSettingsService = localSettingsService;
        }

        public Tallarel.Helpdesk.RestModels.Resources.NVisionSettings Present(Tallarel.Core.Domain.Model.Courier.Settings.NVisionSettings presentable) {
            return new Tallarel.Helpdesk.RestModels.Resources.NVisionSettings {
                User = Present(presentable?.User),
                Appearance = Present(presentable?.Appearance),
                AnonymousTicketState = _localSettingsService.GetAnonymousTicketState().Result,
                WhistleblowerIdentity = _localSettingsService.GetWhistleblowerIdentity().Result,
                PasswordPolicy = Present(presentable?.PasswordPolicy)
            };
        }

        private Tallarel.Helpdesk.RestModels.Resources.UserSettings Present(Tallarel.Core.Domain.Model.Courier.Settings.UserSettings userSettings) {
            return new Tallarel.Helpdesk.RestModels.Resources.UserSettings {
                ActivationMode = userSettings?.ActivationMode ?? ActivationMode.Offline,
                AllowSelfRegistration = userSettings?.AllowSelfRegistration ?? false
            };
        }

        private Tallarel.Helpdesk.RestModels.Resources.PasswordPolicySettings Present(Tallarel.Core.Domain.Model.Courier.Settings.PasswordPolicySettings policySettings) {
            return new Tallarel.Helpdesk.RestModels.Resources.PasswordPolicySettings {
                MinLength = policySettings?.MinLength ?? 8,
                CapitalLetters = policySettings?.CapitalLetters ?? false,
                Digits = policySettings?.Digits ?? false,
                SpecialChars = policySettings?.SpecialChars ?? false
            };
        }

        private Tallarel.Helpdesk.RestModels.Resources.AppearanceSettings Present(Tallarel.Core.Domain.Model.Courier.Settings.AppearanceSettings appearanceSettings) {
            return new Tallarel.Helpdesk.RestModels.Resources.AppearanceSettings {
                HelpdeskName = appearanceSettings?.HelpdeskName.IfNullOrEmpty("Helpdesk")
            };
        }
    }
}
