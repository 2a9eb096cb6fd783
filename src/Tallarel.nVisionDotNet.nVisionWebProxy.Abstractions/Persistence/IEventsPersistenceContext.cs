/*
 * Entity Framework Core context contract exposing three separate BusEvent sets, one per event
 * source, all sharing the same row shape.
 */
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Models;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Persistence;

public interface IEventsPersistenceContext
{
    DbSet<BusEvent> AdminCenterBusEvents { get; }
    DbSet<BusEvent> HelpdeskBusEvents { get; }
    DbSet<BusEvent> SmartTimeBusEvents { get; }
}
