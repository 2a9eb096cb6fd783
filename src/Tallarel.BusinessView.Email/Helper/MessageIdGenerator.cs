/*
 * Builds a unique message identifier as 32 hex digits, then "@", then the domain from the email
 * settings. It falls back to the host "helpdesk" when the settings or their email domain are
 * missing.
 */
using Tallarel.Core.Domain.Interface.Settings;
using System;

namespace Tallarel.BusinessView.Email.Helper
{
    public class MessageIdGenerator
    {
        readonly INVisionSettingsService _settingsService;

        public MessageIdGenerator(INVisionSettingsService settingsService)
        {
            _settingsService = settingsService ?? throw new ArgumentNullException(nameof(settingsService));
        }

        public string GenerateMessageId()
        {
            // Settings are read again on every call, so a changed domain applies to the next
            // identifier.
            var settings = _settingsService.Get(false);

            if (settings == null || settings.Email?.Domain == null)
                return Guid.NewGuid().ToString("N") + "@helpdesk";

            string domain = settings.Email.Domain;
            return Guid.NewGuid().ToString("N") + "@" + domain;
        }
    }
}
