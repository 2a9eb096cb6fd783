/*
 * Stored setting keyed by a settings key, holding its value as a string, a type name and a
 * read-only flag. RowVersion can only be set inside the class.
 */
#nullable disable
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.HelpDesk.Domain.Model.Settings
{
    public class LocalSetting : IEntity<LocalSettingsKey>
    {
        public LocalSettingsKey Id { get; set; }

        public bool IsReadOnly { get; set; }

        public string Type { get; set; }

        public string Value { get; set; }

        public string RowVersion { get; private set; }
    }
}
