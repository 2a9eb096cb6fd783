/*
 * Declares removal of a label by its Guid.
 */
using System;

namespace Tallarel.Helpdesk.Application.Labels
{
    public interface ILabelRemovalService
    {
        void Remove(Guid labelId);
    }
}
