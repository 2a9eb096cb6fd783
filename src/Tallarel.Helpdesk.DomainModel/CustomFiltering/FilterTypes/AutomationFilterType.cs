/*
 * Status, Trigger and Action, numbered 0 to 2 by order.
 */
using System;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes
{
    public enum AutomationFilterType
    {
        Status,
        Trigger,
        Action
    }
}
