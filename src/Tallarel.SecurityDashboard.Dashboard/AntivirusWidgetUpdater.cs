/*
 * Antivirus widget updater: it takes the map, sort-field and label change handling of the
 * data-guard base and reports AntivirusWidget as its target type.
 */
using System;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard;

namespace Tallarel.SecurityDashboard.Dashboard
{
    public class AntivirusWidgetUpdater : BaseDataGuardWidgetUpdater
    {
        public AntivirusWidgetUpdater(
            Guid id,
            string newLabel,
            string oldLabel
            ) : base(id, newLabel, oldLabel)
        {
        }

        public override Type Type => typeof(AntivirusWidget);
    }
}
