/*
 * Serves as the abstract base for dashboard widgets. It holds a Guid id, a grid position by Row
 * and Column, a lock flag, a label and the owning dashboard, while each subclass fixes its module,
 * Height and Width.
 */
using System;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Attributes;
using Tallarel.Core.Domain.Model.Courier.Settings.License;
using System.ComponentModel.DataAnnotations.Schema;

namespace Tallarel.SecurityDashboard.DomainModel.Dashboard
{
    public abstract class Widget : IEntity<Guid>
    {
        protected Widget()
        {
            Id = Guid.NewGuid();
            LastUpdateDateTime = DateTime.UtcNow;
        }

        public int Column { get; set; }
        

        public virtual Dashboard Dashboard { get; set; }

        public Guid Id { get; set; }

        public DateTime LastUpdateDateTime { get; set; }

        public bool Locked { get; set; }

        public int Row { get; set; }

        public string Label { get; set; }

        /// <summary>
        /// Computed on each read rather than stored. It returns the Name of the type that
        /// ProxyTypeResolver.GetUnderlyingType gives for this instance.
        /// </summary>
        [NotMapped]
        public string WidgetType
        {
            get
            {
                return ProxyTypeResolver.GetUnderlyingType(this).Name;
            }
        }

        public abstract int Height { get;}
        public abstract NVisionModules NVisionModule { get; }
        public abstract int Width { get; }
    }
}
