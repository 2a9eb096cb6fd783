/*
 * Sets one setting, picked by a string Id, to a string Value. SettingsEntry uses an integer Id
 * instead.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.BusinessView.RestModels.Resources.Update
{
    public class SettingUpdate
    {
        [Required]
        public string Id { get; set; }

        [Required]
        public string Value { get; set; }
    }
}
