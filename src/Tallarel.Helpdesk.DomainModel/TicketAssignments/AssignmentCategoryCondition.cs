/*
 * Flag enum with no zero member, so a default value matches neither name.
 */
using System;

namespace Tallarel.Helpdesk.DomainModel.TicketAssignments
{
    [Flags]
    public enum AssignmentCategoryCondition
    {
        AllCategories = 1,
        SelectedCategories = 2,
    }
}
