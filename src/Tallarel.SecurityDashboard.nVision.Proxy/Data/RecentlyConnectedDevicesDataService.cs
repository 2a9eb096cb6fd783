/*
 * Builds the rows of the recently connected devices widget: the ten newest device actions recorded
 * as "connected", narrowed by trust level, device type and either map or group. GetData validates
 * the license, group and map first, composes all filters on one IQueryable and executes it once at
 * ToArray. Rows are then shaped in memory into RecentlyConnectedDevicesModel with the same user
 * and device rules as the file operations widget.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard;
using Tallarel.SecurityDashboard.DomainModel.nVision;
using Tallarel.SecurityDashboard.nVision.Proxy.Exceptions;
using Tallarel.SecurityDashboard.nVision.Proxy.Views;
using Tallarel.SecurityDashboard.Shared.Extensions;
using Tallarel.SecurityDashboard.Shared.Network;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Data
{
	public class RecentlyConnectedDevicesDataService : BaseWidgetDataService, IWidgetDataService<RecentlyConnectedDevicesWidget>
	{
		private readonly IDeviceActionsAuditContext m_deviceActionsAuditContext;
		private readonly IDevicesAtlasTreeService _devicesAtlasTreeService;
		private readonly INVisionGroupsService _nVisionGroupsService;
		private readonly INVisionUsersInGroupService _nVisionUsersInGroupService;

		public RecentlyConnectedDevicesDataService(IDeviceActionsAuditContext deviceActionsAuditContext, INVisionUsersInGroupService nVisionUsersInGroupService,
			IDevicesAtlasTreeService devicesAtlasTreeService, INVisionGroupsService nVisionGroupsService, IUnitOfWork unitOfWork) : base(unitOfWork)
		{
			m_deviceActionsAuditContext = deviceActionsAuditContext;
			_nVisionUsersInGroupService = nVisionUsersInGroupService;
			_devicesAtlasTreeService = devicesAtlasTreeService;
			_nVisionGroupsService = nVisionGroupsService;
		}

		public class RecentlyConnectedDevicesModel
		{
			public UserModel User { get; set; }
			[Required]
			public DgDeviceModel Device { get; set; }
			[Required]
			public DateTime DateTime { get; set; }
		}

		public object GetData(RecentlyConnectedDevicesWidget widget, object ordering)
		{
			TestLicense(widget);
			if (!string.IsNullOrEmpty(widget.GroupType))
			{
				// Checked whenever GroupType is set, whatever the FilterType.
				Require.IsTrue<GroupNotFoundException>(_nVisionGroupsService.GetGroup(widget.GroupType, widget.GroupId) != null, 
					() => new GroupNotFoundException(widget.GroupType, widget.GroupId));
			}
			Require.IsTrue<MapNotFoundException>(_devicesAtlasTreeService.CheckIfMapExists(widget.MapId), () => new MapNotFoundException(widget.MapId));

			// Only actions whose stored text equals "connected" count; other device actions never
			// reach the widget.
			var query = m_deviceActionsAuditContext.NVisionDgDeviceActions.Where(a => a.Action == "connected");
			switch (widget.DeviceTrustLevel)
			{
				case DeviceTrustLevel.All:
					break;

				case DeviceTrustLevel.Trusted:
					query = query.Where(a => a.DgDevice.IsTrustedDevice);
					break;

				case DeviceTrustLevel.Untrusted:
					query = query.Where(a => !a.DgDevice.IsTrustedDevice);
					break;

				default:
					throw new ArgumentOutOfRangeException();
			}
			var includedDeviceTypes = new List<string>();
			foreach (var dgDeviceTypeItem in widget.IncludedDeviceTypes)
			{
				// Each selected device type expands to its stored type strings from the shared
				// mapping; an empty IncludedDeviceTypes leaves the list empty, so the query
				// returns no rows.
				includedDeviceTypes.AddRange(DeviceTypeMappingHelper.DeviceTypeMapping[dgDeviceTypeItem]);
			}
			query = query.Where(d => includedDeviceTypes.Contains(d.DgDevice.Type));
			// The map narrows results only for Map filtering and only when a map id is set.
			if (widget.FilterType == FilterType.Map)
			{
				if (widget.MapId != null)
				{
					query = query.Where(d => d.Device.Maps.Any(m => m.MapId == widget.MapId.Value));
				}
			}

			if (widget.FilterType == FilterType.Group && !string.IsNullOrEmpty(widget.GroupType))
			{
				// Group filtering needs both FilterType Group and a GroupType; with FilterType
				// Group but no GroupType the rows are not narrowed by user.
				var userIds = _nVisionUsersInGroupService.GetUserInGroup(widget.GroupType, widget.GroupId);
				query = query.Where(d => userIds.Contains(d.User.Id));
			}

			// Take runs after the sort, so the ten rows are the latest by Date then Time; Include
			// brings Device and DgDevice in the same query because the projection reads both once
			// the query has executed.
			var latestConnections = query.OrderByDescending(d => d.Date).ThenByDescending(d => d.Time)
				.Take(10).Include(d => d.Device).Include(d => d.DgDevice);

			// A row with no user gets a Deleted placeholder if UserOriginated is true and null
			// otherwise.
			return latestConnections.ToArray().Select(
					d => new RecentlyConnectedDevicesModel
					{
						User = d.User == null ? (d.UserOriginated ? new UserModel() {Deleted = true} : null) : new UserModel(d.User),
						Device = new DgDeviceModel
						{
							Id = d.Device.Id,
							Type = d.Device.Type ?? string.Empty,
							Importance = d.Device.Importance.ParseEnum<EventImportance>(),
							IpAddress = d.Device.IpAddress ?? string.Empty,
							DeviceName = d.Device.DisplayName ?? string.Empty,
							DataGuardDisplayName = d.DgDevice.DisplayName ?? string.Empty
						},
						DateTime = d.DateTime
					})
				.ToArray();
		}
	}
}
