/*
 * Links a ticket to a fixed asset at a given position. The public constructor reads both Ids from
 * the objects passed in, so neither may be null. The protected constructor leaves everything
 * unset.
 */
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.FixedAssets;
using System;

namespace Tallarel.Helpdesk.DomainModel.Tickets
{
    public class TicketAsset
    {
        public TicketAsset(Ticket ticket, FixedAsset fixedAsset, int order)
        {
            Ticket = ticket;
            FixedAsset = fixedAsset;

            TicketId = ticket.Id;
            FixedAssetId = fixedAsset.Id;
            Order = order;
        }

        protected TicketAsset() { }

        public Guid TicketId { get; private set; }
        public int FixedAssetId { get; private set; }

        public int Order { get; private set; }

        public virtual Ticket Ticket { get; private set; }
        public virtual FixedAsset FixedAsset { get; private set; }
    }
}
