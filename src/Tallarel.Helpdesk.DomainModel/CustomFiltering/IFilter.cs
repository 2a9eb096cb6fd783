/*
 * Exposes a filter's FilterType and Guid Id, both read-only.
 */
using System;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering
{
    public interface IFilter
    {
        FilterType FilterType { get; }

        Guid Id { get; }
    }
}
