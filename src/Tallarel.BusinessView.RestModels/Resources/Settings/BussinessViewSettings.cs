/*
 * A settings list sent as Items. Each entry has an integer Id, a Name and an untyped Value.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.BusinessView.RestModels.Resources.Settings
{
    public class BussinessViewSettings
    {
        [Required]
        public List<SettingsEntry> Items { get; set; }
    }

    public class SettingsEntry
    {
        [Required]
        public int Id { get; set; }

        [Required]
        public string Name { get; set; }
        /// <summary>
        /// Typed as object, so each setting can carry a value of any type.
        /// </summary>
        public object Value { get; set; }
    }
}
