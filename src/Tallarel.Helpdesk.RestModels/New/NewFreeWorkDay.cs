/*
 * Property bag that pairs a single date with a title string.
 */
using System;

namespace Tallarel.Helpdesk.RestModels.New
{
    public class NewFreeWorkDay
    {
        public DateTime Date { get; set; }
        public string Title { get; set; }
    }
}
