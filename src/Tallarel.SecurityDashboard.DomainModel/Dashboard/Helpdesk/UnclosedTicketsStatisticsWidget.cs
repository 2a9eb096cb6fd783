/*
 * Holds the settings of a 1 by 1 Helpdesk statistics widget: category filter mode, optional group,
 * statistic type and a set of category Guids. The Guids are stored in a private comma-separated
 * string and exposed through an unmapped enumerable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using Tallarel.Core.Domain.Model.Courier.Settings.License;
using Tallarel.nVision.Web.DomainCore.Attributes;

namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.Helpdesk
{
    /// <summary>
    /// Represents "Unclosed tickets statistics" widget.
    /// </summary>
    public class UnclosedTicketsStatisticsWidget : Widget
    {
        #region Public Properties

        /// <summary>
        /// Backing text of Guids joined by commas; null or empty reads back as no categories.
        /// </summary>
        [NonPublicColumn]
        private string Categories { get; set; }

        public CategoryFilter CategoryFilter { get; set; }
        public int? GroupId { get; set; }
        [NotMapped]
        public IEnumerable<Guid> IncludedCategories
        {
            get
            {
                if (!string.IsNullOrEmpty(Categories))
                {
                    // Guid.Parse handles each token, so a string of two Guids gives a two-item
                    // list; a malformed token throws FormatException.
                    var includedEmailEventTypes = Categories.Split(',')
                                                            .Select(v => Guid.Parse(v))
                                                            .ToList();

                    return includedEmailEventTypes;
                }

                return Enumerable.Empty<Guid>();
            }
            set
            {
                // Each Guid is written with its default hyphenated text, which contains no commas,
                // so the split in the getter restores the same values.
                Categories = value != null ? string.Join(",", value) : null;
            }
        }
        public override NVisionModules NVisionModule => NVisionModules.Helpdesk;
        public UnclosedTicketsStatisticType StatisticType { get; set; }
        public override int Height => 1;
        public override int Width => 1;
        #endregion
    }
}
