/*
 * Supplies sort keys for automations, either subject text or creation date. Each class passes its
 * direction flag to the AOrder base and sorts ascending unless asc is false.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Automations.Ordering
{
    public class AutomationSubjectOrder : AOrder<Automation, string>
    {
        public AutomationSubjectOrder(bool asc = true) : base(asc) { }

        public override Expression<Func<Automation, string>> OrderFunc =>
            automation => automation.Subject;
    }

    public class CreationDateOrder : AOrder<Automation, DateTime>
    {
        public CreationDateOrder(bool asc = true) : base(asc) { }

        public override Expression<Func<Automation, DateTime>> OrderFunc =>
            automation => automation.CreationDate;
    }
}
