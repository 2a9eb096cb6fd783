/*
 * Lists recent blockade violations by the users of one group. GetData runs the license test,
 * confirms the group exists for the widget's group type and gets that group's user ids. It then
 * queries those users' violations with User eager-loaded, newest first and limited to the widget's
 * DisplayRange. Finally it projects them into ViolationRegistryModel rows.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk;
using Tallarel.SecurityDashboard.nVision.Proxy.Exceptions;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Users;
using Tallarel.SecurityDashboard.DomainModel.nVision;
using Tallarel.SecurityDashboard.nVision.Proxy.Views;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Data
{
    public class ViolationRegistryDataService : BaseWidgetDataService,
        IWidgetDataService<ViolationRegistryWidget>
    {
        private readonly IBlockadeViolationsContext _blockadeViolationsContext;

        private readonly INVisionGroupsService _nVisionGroupsService;

        private readonly INVisionUsersInGroupService _nVisionUsersInGroupService;

        public ViolationRegistryDataService(IBlockadeViolationsContext blockadeViolationsContext,
            INVisionUsersInGroupService nVisionUsersInGroupService,
            INVisionGroupsService nVisionGroupsService, IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            _blockadeViolationsContext = blockadeViolationsContext;
            _nVisionUsersInGroupService = nVisionUsersInGroupService;
            _nVisionGroupsService = nVisionGroupsService;
        }

        public object GetData(ViolationRegistryWidget widget, object ordering)
        {
            TestLicense(widget);

            Require.IsTrue<GroupNotFoundException>(
                _nVisionGroupsService.GetGroup(widget.GroupType, widget.GroupId) != null,
                () => new GroupNotFoundException(widget.GroupType, widget.GroupId));

            var query = _blockadeViolationsContext.BlockadeViolations.AsQueryable();

            // The user ids are fetched after the group check, so the user list is only requested
            // for a group that passed it.
            var userIds = _nVisionUsersInGroupService.GetUserInGroup(widget.GroupType, widget.GroupId);

            // The user filter comes before Take, so DisplayRange counts only the group's
            // violations. Date orders across days and Time orders within a day. After fetching,
            // Date and Time are merged into one value: a Date at midnight plus a Time of 14:05
            // gives 14:05 that day. Null text fields become empty strings.
            return query
                .Where(u => userIds.Contains(u.User.Id))
                .Include(u => u.User)
                .OrderByDescending(d => d.Date)
                .ThenByDescending(d => d.Time)
                .Take(widget.DisplayRange)
                .ToArray()
                .Select(d => new ViolationRegistryModel
                {
                    UserName = d.UserName ?? string.Empty,
                    Date = d.Date.Add(d.Time),
                    RegistryType = d.RegistryType,
                    Details = d.Details ?? string.Empty,
                    DeviceName = d.DeviceName ?? string.Empty,
                    DeviceIp = d.DeviceIp ?? string.Empty,
                    User = d.User != null ? new UserModel(d.User) : null
                })
                .ToArray();
        }

        /// <summary>
        /// User is the only property without [Required]. It is null when the fetched violation has
        /// no User.
        /// </summary>
        public class ViolationRegistryModel
        {
            [Required] public string UserName { get; set; }

            [Required] public DateTime Date { get; set; }

            [Required] public RegistryType RegistryType { get; set; }

            [Required] public string Details { get; set; }

            [Required] public string DeviceName { get; set; }

            [Required] public string DeviceIp { get; set; }

            public UserModel User { get; set; }
        }
    }
}
