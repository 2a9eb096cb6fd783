/*
 * Update for a free work day. Its Id is an ordinary property here, so it is read from JSON.
 */
using Tallarel.Vision.Web.PropertyUpdater;
using System;

namespace Tallarel.Helpdesk.RestModels.Update
{
    public class FreeWorkDayUpdate
    {
        public PropertyUpdater<DateTime> Date { get; set; }

        public string Id { get; set; }

        public PropertyUpdater<string> Title { get; set; }
    }
}
