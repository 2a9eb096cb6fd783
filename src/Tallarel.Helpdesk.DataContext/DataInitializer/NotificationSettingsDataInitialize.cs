/*
 * Backfills notification ignore settings when the migration list passed in contains one specific
 * name. If a setting for the User group exists, it adds a setting for each of three newer user
 * groups that lacks one. It saves only when something was added.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.Migrations;
using Tallarel.HelpDesk.Domain.Interface.Settings;
using Tallarel.Helpdesk.DomainModel.NotificationSettings;

namespace Tallarel.Helpdesk.DataContext.DataInitializer
{
    public class NotificationSettingsDataInitialize : IDataInitializer
    {
        private readonly IIgnoreNotificationSettingsContext _ignoreNotificationContext;
        private readonly IUnitOfWork _unitOfWork;

        public NotificationSettingsDataInitialize(IIgnoreNotificationSettingsContext ignoreNotificationContext, IUnitOfWork unitOfWork)
        {
            _ignoreNotificationContext = ignoreNotificationContext;
            _unitOfWork = unitOfWork;
        }
        public void Initialize(IList<string> migrations)
        {
            // Runs only when the given migration name appears in the list. Otherwise nothing is
            // touched.
            if (!migrations.Contains("202606241616286_SearchPhrasesFields"))
                return;
            // The synchronous Initialize blocks on the async work with Wait, so failures surface
            // wrapped in an AggregateException.
            InitializeAsync().Wait();
        }

        public async Task InitializeAsync()
        {
            bool save = false;
            if (await _ignoreNotificationContext.IgnoreNotificationSettings.AnyAsync(i => i.TypeGroup == NotificationTypeGroup.User))
            {
                var newGroups = new[]
                {
                    NotificationTypeGroup.User_CustomField,
                    NotificationTypeGroup.User_Department,
                    NotificationTypeGroup.User_Category
                };
                foreach (var group in newGroups)
                {
                    // Each group is checked in the database separately. For example, with User and
                    // User_Department stored, only User_CustomField and User_Category are added,
                    // followed by one save.
                    if (!await _ignoreNotificationContext.IgnoreNotificationSettings.AnyAsync(i => i.TypeGroup == group))
                    {
                        _ignoreNotificationContext.IgnoreNotificationSettings.Add(new IgnoreNotificationSetting(group));
                        save = true;
                    }
                }
            }

            if (save)
                await _unitOfWork.SaveChangesAsync();
        }
    }
}
