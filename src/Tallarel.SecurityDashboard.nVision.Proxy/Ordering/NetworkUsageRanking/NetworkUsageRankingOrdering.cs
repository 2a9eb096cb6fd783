/*
 * Maps network usage column directions to one order over BandwidthConsumer rows. The first column
 * not set to None wins, in the sequence DeviceName, InternetIn, InternetOut, LanIn, LanOut.
 */
using Tallarel.nVision.Web.DomainCore;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Ordering.NetworkUsageRanking
{
    public class NetworkUsageRankingOrdering : IOrdering<BandwidthConsumer>
    {
        public OrderDirection DeviceName { get; set; }

        public OrderDirection InternetIn { get; set; }

        public OrderDirection InternetOut { get; set; }

        public OrderDirection LanIn { get; set; }

        public OrderDirection LanOut { get; set; }

        public IOrder<BandwidthConsumer> AsOrder()
        {
            // Example: InternetOut Asc with LanIn Desc produces the InternetOut order ascending,
            // and LanIn is skipped. Any direction other than Asc gives a descending order.
            if (DeviceName != OrderDirection.None)
            {
                return new NetworkUsageRankingDeviceNameOrder(asc: DeviceName == OrderDirection.Asc);
            }

            if (InternetIn != OrderDirection.None)
            {
                return new NetworkUsageRankingInternetInOrder(asc: InternetIn == OrderDirection.Asc);
            }

            if (InternetOut != OrderDirection.None)
            {
                return new NetworkUsageRankingInternetOutOrder(asc: InternetOut == OrderDirection.Asc);
            }

            if (LanIn != OrderDirection.None)
            {
                return new NetworkUsageRankingLanInOrder(asc: LanIn == OrderDirection.Asc);
            }

            if (LanOut != OrderDirection.None)
            {
                return new NetworkUsageRankingLanOutOrder(asc: LanOut == OrderDirection.Asc);
            }

            // Unlike the other orderings, the fallback here is device name descending rather than
            // a start time.
            return new NetworkUsageRankingDeviceNameOrder(asc: false);
        }
    }
}
