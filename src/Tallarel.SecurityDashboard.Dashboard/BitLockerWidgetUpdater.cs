/*
 * BitLocker widget updater: it takes the map, sort-field and label change handling of the
 * data-guard base and reports BitLockerWidget as its target type.
 */
using System;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard;

namespace Tallarel.SecurityDashboard.Dashboard
{
    public class BitLockerWidgetUpdater : BaseDataGuardWidgetUpdater
    {
        public BitLockerWidgetUpdater(
            Guid id,
            string newLabel,
            string oldLabel
            ) : base(id, newLabel, oldLabel)
        {
        }

        public override Type Type => typeof(BitLockerWidget);
    }
}
