/*
 * An entity for one user's activity in one unit of time, with an int duration.
 */
using Tallarel.nVision.Web.DomainCore;
using System;

namespace Tallarel.BusinessView.DomainModel
{
    public interface IActivityUnit : IEntity
    {
        int Id { get; set; }
        int UserId { get; set; }
        DateTime StartOfUnit { get; set; }
        int Duration { get; set; }
    }
}
