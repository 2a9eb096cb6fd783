/*
 * Registers the issue-closed event type with no extra mapping, leaving keys and columns to
 * conventions.
 */
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations.Chat.RoomEvents;
internal class IssueClosedEventConfiguration
    : EntityTypeConfiguration<IssueClosedEvent>
{
    public IssueClosedEventConfiguration()
    {
    }
}
