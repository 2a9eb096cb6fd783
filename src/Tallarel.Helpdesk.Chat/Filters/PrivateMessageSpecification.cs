/*
 * Builds private-message filters from optional criteria, yielded lazily in a fixed order.
 * File-transfer messages are excluded unless the caller opts in. The copy constructor copies every
 * criterion and shares the Senders and Receivers sequences by reference. A clone's properties can
 * therefore be reassigned without changing the source.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.Chat.Filters.PrivateMessageFilters;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.nVision.Web.DomainCore;
using System;

namespace Tallarel.Helpdesk.Chat.Filters
{
    public class PrivateMessageSpecification : ISpecification<PrivateMessage>
    {
        public PrivateMessageSpecification()
        {
        }

        /// <summary>
        /// A null source throws NullReferenceException on the first property read.
        /// </summary>
        public PrivateMessageSpecification(PrivateMessageSpecification source)
        {
            Senders = source.Senders;
            Receivers = source.Receivers;
            IsRead = source.IsRead;
            From = source.From;
            To = source.To;
            IncludeFileTransferMessage = source.IncludeFileTransferMessage;
        }

        public DateTime? From { get; set; }

        public bool? IsRead { get; set; }

        public IEnumerable<int> Receivers { get; set; }

        public IEnumerable<int> Senders { get; set; }

        public DateTime? To { get; set; }

        public bool? IncludeFileTransferMessage { get; set; }

        public IEnumerable<IFilter<PrivateMessage>> AsEnumerableFilters()
        {
            // Both null and false add the exclusion filter; only an explicit true lets
            // file-transfer messages through.
            if (IncludeFileTransferMessage != true)
                yield return new WithoutFileTransferMessageFilter();

            // An empty but non-null Senders or Receivers still yields a filter; only null skips
            // it.
            if (Senders != null)
            {
                yield return new SenderFilter(Senders);
            }

            if (Receivers != null)
            {
                yield return new ReceiverFilter(Receivers);
            }

            if (IsRead.HasValue)
            {
                yield return new IsReadFilter(IsRead.Value);
            }

            if (From.HasValue)
            {
                yield return new FromTimestampFilter(From.Value);
            }

            if (To.HasValue)
            {
                yield return new ToTimestampFilter(To.Value);
            }
        }
    }
}
