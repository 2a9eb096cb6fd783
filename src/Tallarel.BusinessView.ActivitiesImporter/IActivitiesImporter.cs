/*
 * Contract for importing activity from a start date, with an optional day count.
 */
using System;

namespace Tallarel.BusinessView.ActivitiesImporter
{
    public interface IActivitiesImporter
    {
        void FromNVision(DateTime fromDate, int? days);
    }
}
