/*
 * Holds one device's traffic totals as longs, split into internet and LAN traffic, in and out. It
 * also keeps the device name, the device IP and the user.
 */
using System;
using Tallarel.SecurityDashboard.DomainModel.Users;

namespace Tallarel.SecurityDashboard.DomainModel.nVision
{
	public class BandwidthConsumer
	{
		public string DeviceIp { get; set; }

		public string DeviceName { get; set; }

		public virtual User User { get; set; }

		public Guid Id { get; set; }

		public long InternetIn { get; set; }

		public long InternetOut { get; set; }

		public long LanIn { get; set; }

		public long LanOut { get; set; }
	}
}
