using Tallarel.SecurityDashboard.DomainModel.Dashboard.SmartTime;

namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.SmartTime
{
    /// <summary> Ouput <see cref="ProductivityRankingWidget"/> sorting order. </summary>
    public enum ProductivitySortingOrder
    {
        /// <summary> Output <see cref="ProductivityRankingWidget"/> in asc order </summary>
        Asc,
        /// <summary> Output <see cref="ProductivityRankingWidget"/> in desc order </summary>
        Desc
    }

    /// <summary>
    /// Represents productivity widget in SmartTime module.
    /// </summary>
    public class ProductivityRankingWidget : BaseSmartTimeRankingWidget
    {
        #region Public Properties
        /// <summary>
        /// Defaults to Asc, the first member, when never assigned.
        /// </summary>
        public ProductivitySortingOrder ProductivitySorting { get; set; }
        public override int Height => 2;
        public override int Width => 2;
        #endregion
    }
}
