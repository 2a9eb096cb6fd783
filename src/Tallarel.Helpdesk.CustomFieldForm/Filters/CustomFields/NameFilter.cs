/*
 * Builds a predicate on CustomField.Name for LINQ queries: either an equality on lowercased names
 * against a trimmed, lowercased target, or a plain substring test.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.CustomFields;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.CustomFieldForm.Filters.CustomFields
{
    public class NameFilter : IFilter<CustomField>
    {
        private readonly string _name;
        private readonly bool _directMatch;

        public NameFilter(string name, bool directMatch)
        {
            _name = name;
            _directMatch = directMatch;
        }

        public Expression<Func<CustomField, bool>> Filter
        {
            get
            {
                // Example: " Priority " becomes "priority" and matches a stored "PRIORITY", but
                // the stored name is only lowercased, not trimmed, so "priority " does not match;
                // a null _name throws on ToLower here.
                if (_directMatch)
                {
                    var name = _name.ToLower().Trim();
                    return x => x.Name.ToLower() == name;
                }

                // Substring mode: "Prio" matches "Priority" because the untouched _name is tested
                // with Contains.
                return x => x.Name.Contains(_name);
            }
        }
    }
}
