/*
 * Builds a unique Message-Id value from a fresh GUID and the email domain in the current settings,
 * which are read again on every call.
 */
using System;
using Tallarel.Core.Domain.Interface.Settings;

namespace Tallarel.Helpdesk.Email.TemplateProcessors
{
    /// <summary>
    /// Generates values for the Message-Id email header, used for threading messages.
    /// </summary>
    public class MessageIdGenerator
    {
        private readonly INVisionSettingsService _settingsService;

        public MessageIdGenerator(INVisionSettingsService settingsService)
        {
            _settingsService = settingsService ?? throw new ArgumentNullException(nameof(settingsService));
        }

        public string GenerateMessageId()
        {
            var settings = _settingsService.Get();

            if (settings == null || settings.Email?.Domain == null)
            {
                // Without settings or a configured email domain the fixed host helpdesk is used;
                // format "N" puts 32 hex digits without hyphens before the @.
                return $"{Guid.NewGuid().ToString("N")}@helpdesk";
            }

            var domain = settings.Email.Domain;

            return $"{Guid.NewGuid().ToString("N")}@{domain}";

        }
    }
}
