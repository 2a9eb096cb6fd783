/*
 * Plain data carriers for raw activity reports, with no logic and no checks. Two classes hold one
 * timed application or website activity: its title, executable identity, icon hash and privacy
 * flag. The other two pair a new icon hash with an application identity or with a website address.
 */
using System;

namespace Tallarel.BusinessView.CourierApi.Models
{
    /// <summary>
    /// Identifies an application by company, original file name and product name, the same three
    /// fields the activity models carry, and pairs them with the new icon hash.
    /// </summary>
    public class ApplicationIconHashChange
    {
        public string Company { get; set; }
        public string IconHash { get; set; }
        public string OriginalFileName { get; set; }
        public string ProductName { get; set; }
    }

    public class NewRawApplicationActivity
    {
        /// <summary>
        /// Leaves every property at its default, so code can set them one by one, for example
        /// through an object initialiser.
        /// </summary>
        public NewRawApplicationActivity()
        {
            
        }

        public NewRawApplicationActivity(int userId,
                                         DateTime startOf,
                                         int length,
                                         string title,
                                         string originalFileName,
                                         string productName,
                                         string company,
                                         string description,
                                         string iconHash,
                                         bool @private)
        {
            UserId           = userId;
            StartOf          = startOf;
            Length           = length;
            Title            = title;
            OriginalFileName = originalFileName;
            ProductName      = productName;
            Company          = company;
            Description      = description;
            IconHash         = iconHash;
            Private          = @private;
        }

        public string Company { get; set; }
        public string Description { get; set; }
        public string IconHash { get; set; }
        /// <summary>
        /// A plain count with no unit here. The module's matching length parameter is read as
        /// seconds.
        /// </summary>
        public int Length { get; set; }
        public string OriginalFileName { get; set; }
        public bool Private { get; set; }
        public string ProductName { get; set; }
        public DateTime StartOf { get; set; }
        public string Title { get; set; }
        public int UserId { get; set; }
    }

    public class NewRawWebsiteActivity
    {
        public NewRawWebsiteActivity()
        {
            
        }

        /// <summary>
        /// Unlike the application constructor, host comes before title and there is no description.
        /// </summary>
        public NewRawWebsiteActivity(int userId,
                                     DateTime startOf,
                                     int length,
                                     string host,
                                     string title,
                                     string originalFileName,
                                     string productName,
                                     string company,
                                     string iconHash,
                                     bool @private)
        {
            UserId           = userId;
            StartOf          = startOf;
            Length           = length;
            Host             = host;
            Title            = title;
            OriginalFileName = originalFileName;
            ProductName      = productName;
            Company          = company;
            IconHash         = iconHash;
            Private          = @private;
        }

        public string Company { get; set; }
        public string Host { get; set; }
        public string IconHash { get; set; }
        public int Length { get; set; }
        public string OriginalFileName { get; set; }
        public bool Private { get; set; }
        public string ProductName { get; set; }
        public DateTime StartOf { get; set; }
        public string Title { get; set; }
        public int UserId { get; set; }
    }

    /// <summary>
    /// Keyed by address alone, unlike the application variant, which uses three identity fields.
    /// </summary>
    public class WebsiteIconHashChange
    {
        public string Address { get; set; }
		public string IconHash { get; set; }
    }
}
