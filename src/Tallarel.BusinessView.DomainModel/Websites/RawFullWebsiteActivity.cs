/*
 * Flat raw website activity that carries the application fields (original file name, product name
 * and company) inline. RawWebsiteActivity instead reaches them through a linked record. Length is
 * a TimeSpan measured from StartOf.
 */
namespace Tallarel.BusinessView.DomainModel.Websites
{
    using System;

    public class RawFullWebsiteActivity : IActivityApplication
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public DateTime StartOf { get; set; }
        public TimeSpan Length { get; set; }
        public string Host { get; set; }
        public string Title { get; set; }
        public string IconHash { get; set; }
        public bool Private { get; set; }
        public string OriginalFileName { get; set; }
        public string ProductName { get; set; }
        public string Company { get; set; }
    }
}
