/*
 * Presents settings in two steps. SettingsEntryPresenter maps one entry to an int id, a name and a
 * value. SettingsPresenter sorts a list of entries by Id and maps each one through the injected
 * entry presenter. The list presenter therefore depends on the entry presenter for the shape of
 * every item.
 */
using System.Linq;
using Tallarel.BusinessView.RestModels.Resources.Settings;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.SettingsPresenters
{
    public class SettingsEntryPresenter : IPresenter<BusinessView.Settings.SettingsEntry, RestModels.Resources.Settings.SettingsEntry>
    {
        public RestModels.Resources.Settings.SettingsEntry Present(BusinessView.Settings.SettingsEntry presentable)
        {
            // Id is cast to int for the REST id. The name is looked up from the SettingsKey type
            // for the same Id through the static GetName(Type, value).
            return new RestModels.Resources.Settings.SettingsEntry
            {
                Id = (int)presentable.Id,
                Name = BusinessView.Settings.SettingsKey.GetName(typeof(BusinessView.Settings.SettingsKey), presentable.Id),
                Value = presentable.Value
            };
        }
    }

    public class SettingsPresenter : IPresenter<System.Collections.Generic.List<BusinessView.Settings.SettingsEntry>, BussinessViewSettings>
    {
        private readonly IPresenter<BusinessView.Settings.SettingsEntry, RestModels.Resources.Settings.SettingsEntry> _settingsEntryPresenter;

        public SettingsPresenter(IPresenter<BusinessView.Settings.SettingsEntry, RestModels.Resources.Settings.SettingsEntry> settingsEntryPresenter)
        {
            _settingsEntryPresenter = settingsEntryPresenter;
        }

        /// <summary>
        /// OrderBy is stable, so entries are sorted ascending by Id and entries with equal Ids keep
        /// their list order; for example Ids 3, 1, 2 become 1, 2, 3. A null list throws from
        /// OrderBy.
        /// </summary>
        public BussinessViewSettings Present(System.Collections.Generic.List<BusinessView.Settings.SettingsEntry> presentable)
        {
            return new BussinessViewSettings
            {
                Items = presentable.OrderBy(s => s.Id).Select(s => _settingsEntryPresenter.Present(s)).ToList()
            };
        }
    }
}
