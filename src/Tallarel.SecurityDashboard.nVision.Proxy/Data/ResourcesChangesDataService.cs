/*
 * Builds the data for a resource-changes widget. After the license test and a check that the
 * widget's map exists, it reads the map's resource changes, keeps the ten with the latest alert
 * dates and returns them as an array of ResourceChanges. The map check comes before any change
 * query, so a missing map is reported with its id before changes are read.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Inventory;
using Tallarel.SecurityDashboard.nVision.Proxy.Exceptions;
using Tallarel.SecurityDashboard.nVision.Proxy.Views;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Data
{
    public class ResourcesChangesDataService : BaseWidgetDataService, IWidgetDataService<ResourcesChangesWidget>
    {
        private readonly IDevicesAtlasTreeService _devicesAtlasTreeService;

        private readonly IResourceChangesContext _resourceChangesContext;

        public ResourcesChangesDataService(IResourceChangesContext resourceChangesContext,
            IDevicesAtlasTreeService devicesAtlasTreeService, IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            _resourceChangesContext = resourceChangesContext;
            _devicesAtlasTreeService = devicesAtlasTreeService;
        }

        public object GetData(ResourcesChangesWidget widget, object ordering)
        {
            TestLicense(widget);

            Require.IsTrue<MapNotFoundException>(_devicesAtlasTreeService.CheckIfMapExists(widget.MapId),
                () => new MapNotFoundException(widget.MapId));
            
            // Sorting and the limit of ten come before ToArray, so only those rows are fetched.
            // The projection then runs on the fetched objects and turns a null Name, TypeName or
            // Description into an empty string; for example, a change with no description is
            // returned with Description "".
            return
                _resourceChangesContext.GetResourceChanges(widget.MapId)
                .OrderByDescending(a => a.AlertDate).Take(10).ToArray().Select(x =>
                        new ResourceChanges
                        {
                            Id = x.Id,
                            Name = x.Name ?? string.Empty,
                            TypeName = x.TypeName ?? string.Empty,
                            AlertDate = x.AlertDate,
                            Description = x.Description ?? string.Empty,
                        })
                    .ToArray();
        }

        /// <summary>
        /// Row shape returned to the widget. Because of the null-to-empty mapping in GetData, its
        /// string properties are never null when GetData builds it.
        /// </summary>
        public class ResourceChanges
        {
            [Required] public int Id { get; set; }

            [Required] public string Name { get; set; }

            [Required] public string TypeName { get; set; }

            [Required] public DateTime AlertDate { get; set; }

            [Required] public string Description { get; set; }
        }
    }
}
