/*
 * Productivity figures for the time unit starting at StartOfUnit: a double index plus integer
 * times for productive, total work, away, activity, neutral, unproductive and private time. Every
 * property is marked Required, but these are value types, so a default value still passes that
 * validation.
 */
namespace Tallarel.BusinessView.DomainModel.Productivity
{
    using System;
    using System.ComponentModel.DataAnnotations;

    public class ProductivityInTimeUnit
    {
        [Required]
        public DateTime StartOfUnit { get; set; }
        [Required]
        public double ProductivityIndex { get; set; }
        [Required]
        public int ProductiveTime { get; set; }
        [Required]
        public int TotalWorkTime { get; set; }
        [Required]
        public int AwayTime { get; set; }
        [Required]
        public int ActivityTime { get; set; }
        [Required]
        public int NeutralTime { get; set; }
        [Required]
        public int UnproductiveTime { get; set; }
        [Required]
        public int PrivateTime { get; set; }
    }
}
