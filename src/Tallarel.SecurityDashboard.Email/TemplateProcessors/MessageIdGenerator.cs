/*
 * Builds unique message identifiers from a 32-digit hex GUID, "@", and the configured email
 * domain, and is passed to templates through their constructors.
 */
using Tallarel.Core.Domain.Interface.Settings;
using System;

namespace Tallarel.SecurityDashboard.Email.TemplateProcessors
{
    public class MessageIdGenerator
    {
        private readonly INVisionSettingsService _settingsService;

        public MessageIdGenerator(INVisionSettingsService settingsService)
        {
	        _settingsService = settingsService ?? throw new ArgumentNullException(nameof(settingsService));
        }

        public string GenerateMessageId()
        {
	        var settings = _settingsService.Get(false);
	        
	        // A missing settings object, Email section or Domain all fall back to the fixed
	        // "helpdesk" host.
	        if (settings?.Email?.Domain is null)
	        {
		        return Guid.NewGuid().ToString("N") + "@helpdesk";
		    }
		    
		    string domain = settings?.Email?.Domain;

		    return Guid.NewGuid().ToString("N") + "@" + domain;
        }
    }
}
