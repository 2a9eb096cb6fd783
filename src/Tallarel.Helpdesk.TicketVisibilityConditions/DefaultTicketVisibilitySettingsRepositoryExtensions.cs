/*
 * Adds two helpers to the default settings repository. One reads the single default settings row;
 * the other builds a new per-user settings object seeded from that row.
 */
using System;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.TicketVisibilityConditions {
	public static class DefaultTicketVisibilitySettingsRepositoryExtensions {
		public static TicketVisibilitySettings GetDefaultSettings(this IDefaultTicketVisibilitySettingsRepository defaultTicketVisibilitySettingsRepository) {
			// Single throws when the set holds no rows or more than one, so exactly one default
			// row must exist.
			return defaultTicketVisibilitySettingsRepository.GetAll().Single();
		}

		public static UserTicketVisibilitySettings GetDefaultUserTicketVisibilitySettings(this IDefaultTicketVisibilitySettingsRepository defaultTicketVisibilitySettingsRepository, User user) {
			var defaultSettings = defaultTicketVisibilitySettingsRepository.GetDefaultSettings();
			// Each call gets a new Guid, and the conditions are cloned one by one instead of
			// sharing the default row's list.
			var userVisibilitySettings = new UserTicketVisibilitySettings {
				Id = Guid.NewGuid(),
				Quantifier = defaultSettings.Quantifier,
				User = user,
				Mode = defaultSettings.Mode,
				Conditions = defaultSettings.Conditions.Select(c => c.Clone()).ToList()
			};
			return userVisibilitySettings;
		}
	}
}
