/*
 * Builds the rows of the recent file operations widget: the ten newest file actions from the audit
 * store, narrowed by operation, map or group, trust level and device type. GetData checks the
 * license, group and map first, then adds each filter to one IQueryable, so nothing is read until
 * the ordered, limited query runs at ToArray. The fetched entities are then shaped in memory into
 * RecentFileOperationsModel rows.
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
	public class RecentFileOperationsDataService : BaseWidgetDataService, IWidgetDataService<RecentFileOperationsWidget>
	{
		private readonly IDevicesAtlasTreeService _devicesAtlasTreeService;
		private readonly IFileOperationsAuditContext _fileOperationsAuditContext;
		private readonly INVisionGroupsService _nVisionGroupsService;
		private readonly INVisionUsersInGroupService _nVisionUsersInGroupService;
		/// <summary>
		/// Translates each FileOperation into the action strings stored in the audit rows; an array
		/// lets one operation match several stored values. An operation with no entry here makes
		/// GetData throw KeyNotFoundException.
		/// </summary>
		private readonly Dictionary<FileOperation, string[]> _fileOperationsMapping = new Dictionary<FileOperation, string[]>
		{
			{FileOperation.Created, new[] {"created"}},
			{FileOperation.Modified, new[] {"modified"}},
			{FileOperation.Deleted, new[] {"deleted"}},
			{FileOperation.Moved, new[] {"moved"}},
			{FileOperation.Renamed, new[] {"renamed"}}
		};

		public RecentFileOperationsDataService(INVisionUsersInGroupService nVisionUsersInGroupService,
			IFileOperationsAuditContext fileOperationsAuditContext, IDevicesAtlasTreeService devicesAtlasTreeService,
			INVisionGroupsService nVisionGroupsService, IUnitOfWork unitOfWork) :
			base(unitOfWork)
		{
			_nVisionUsersInGroupService = nVisionUsersInGroupService;
			_fileOperationsAuditContext = fileOperationsAuditContext;
			_devicesAtlasTreeService = devicesAtlasTreeService;
			_nVisionGroupsService = nVisionGroupsService;
		}

		/// <summary>
		/// One widget row; User stays null when the action has no user and was not user originated.
		/// </summary>
		public class RecentFileOperationsModel
		{
			public UserModel User { get; set; }

			[Required]
			public DgDeviceModel Device { get; set; }

			[Required]
			public FileOperation Action { get; set; }

			[Required]
			public DateTime DateTime { get; set; }
		}

		public object GetData(RecentFileOperationsWidget widget, object ordering)
		{
			TestLicense(widget);
			if (!string.IsNullOrEmpty(widget.GroupType))
			{
				// Runs whenever GroupType is set, even when FilterType is Map; the lambda builds
				// the GroupNotFoundException reported when GetGroup returns null.
				Require.IsTrue<GroupNotFoundException>(_nVisionGroupsService.GetGroup(widget.GroupType, widget.GroupId) != null, 
					() => new GroupNotFoundException(widget.GroupType, widget.GroupId));
			}

			Require.IsTrue<MapNotFoundException>(_devicesAtlasTreeService.CheckIfMapExists(widget.MapId), () => new MapNotFoundException(widget.MapId));

			var query = _fileOperationsAuditContext.NVisionDgFileActions.AsQueryable();
			var includedOperations = new List<string>();
			foreach (var op in widget.IncludedFileOperations)
			{
				// Duplicates are harmless because the list only feeds Contains; an empty
				// IncludedFileOperations leaves it empty, so no row matches and the widget shows
				// nothing.
				includedOperations.AddRange(_fileOperationsMapping[op]);
			}

			query = query.Where(d => includedOperations.Contains(d.Action));

			// The map filter applies only to Map filtering; a null map id leaves every map in.
			if (widget.FilterType == FilterType.Map)
			{
				if (widget.MapId != null)
				{
					query = query.Where(d => d.Device.Maps.Any(m => m.MapId == widget.MapId.Value));
				}
			}

			if (widget.FilterType == FilterType.Group && !string.IsNullOrEmpty(widget.GroupType))
			{
				var userIds = _nVisionUsersInGroupService.GetUserInGroup(widget.GroupType, widget.GroupId);
				query = query.Where(d => userIds.Contains(d.User.Id));
			}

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
					// Any value outside the three defined trust levels, such as an integer cast to
					// the enum, is rejected here.
					throw new ArgumentOutOfRangeException();
			}

			var includedDeviceTypes = new List<string>();
			foreach (var dgDeviceTypeItem in widget.IncludedDeviceTypes)
			{
				includedDeviceTypes.AddRange(DeviceTypeMappingHelper.DeviceTypeMapping[dgDeviceTypeItem]);
			}

			query = query.Where(d => includedDeviceTypes.Contains(d.DgDevice.Type));

			// Date sorts first and Time breaks ties within a date, so the ten rows are the newest;
			// Include loads Device and DgDevice with them because the projection below reads both
			// after the query has run.
			var latestOperations = query.OrderByDescending(d => d.Date).ThenByDescending(d => d.Time)
				.Take(10).Include(d => d.Device).Include(d => d.DgDevice);

			return latestOperations.ToArray().Select(
					d =>
					{
						// A row with no user and UserOriginated true gets a placeholder marked
						// Deleted, one with no user and UserOriginated false gets null, and a row
						// with a user gets UserModel(d.User); null device strings become empty
						// strings.
						return new RecentFileOperationsModel
						{
							User = d.User == null
								? (d.UserOriginated
									? new UserModel
									{
										Deleted = true
									}
									: null)
								: new UserModel(d.User),

							Device = new DgDeviceModel
							{
								Id = d.Device.Id,
								Type = d.Device.Type ?? string.Empty,
								Importance = d.Device.Importance.ParseEnum<EventImportance>(),
								IpAddress = d.Device.IpAddress ?? string.Empty,
								DeviceName = d.Device.DisplayName ?? string.Empty,
								DataGuardDisplayName = d.DgDevice.DisplayName ?? string.Empty
							},
							Action = d.Action.ParseEnum<FileOperation>(),
							DateTime = d.DateTime
						};
					})
				.ToArray();
		}
	}
}
