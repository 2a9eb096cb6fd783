/*
 * One dated history sample; Value is nullable, so a date may carry no reading.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.SecurityDashboard.nVision.Proxy.CourierApi
{
    public class CounterData
    {
        [Required]
        public DateTime Date { get; set; }

        public int? Value { get; set; }
    }
}
