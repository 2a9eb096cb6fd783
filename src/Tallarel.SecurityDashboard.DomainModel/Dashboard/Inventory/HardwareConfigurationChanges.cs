/*
 * Hardware categories numbered from OperatingSystem = 0 upward.
 */
using System;

namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.Inventory
{
	public enum HardwareConfigurationChanges
	{
		OperatingSystem = 0,
		Computer,
		Motherboard,
		BIOS,
		CPU,
		Memory,
		DiskDrives,
		HardDrives,
		OpticalDrives,
		LogicalDiscs,
		Monitors,
		GPU,
		InputDevices,
		SoundCards,
		NetworkCards,
		Printers,
		/// <summary>
		/// Printers is 15, and this explicit 17 leaves 16 unassigned.
		/// </summary>
		SerialDevices = 17
    }
}
