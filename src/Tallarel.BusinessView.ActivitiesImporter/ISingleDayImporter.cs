/*
 * Contract for importing the activity of one given calendar day.
 */
using System;

namespace Tallarel.BusinessView.ActivitiesImporter
{
    public interface ISingleDayImporter
    {
        void Import(DateTime date);
    }
}
