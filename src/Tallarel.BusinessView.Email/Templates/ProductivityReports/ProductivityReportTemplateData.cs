/*
 * Data for the productivity report email: the From–To period, two alerts each with an enabled flag
 * and an integer threshold, the receiving user's id, and two lists of flagged users.
 */
using Tallarel.BusinessView.Domain.Model.Utils.Email;
using Tallarel.BusinessView.DomainModel.Users;
using System;
using System.Collections.Generic;

namespace Tallarel.BusinessView.Email.Templates.ProductivityReports
{
    public class ProductivityReportTemplateData : ATemplateData
    {
        public DateTime From { get; set; }
        public bool ProductivityAlertEnabled { get; set; }
        public int ProductivityAlertThreshold { get; set; }
        public DateTime To { get; set; }
        public bool UnProductiveAlertEnabled { get; set; }
        public int UnProductiveAlertThreshold { get; set; }
        public int UserReceiverId { get; set; }
        /// <summary>
        /// Neither list has an initializer, so both stay null unless assigned.
        /// </summary>
        public List<UserWithProductivityIndexBelowThreshold> UsersWithProductivityIndexBelowThreshold { get; set; }
        public List<UserWithUnproductiveTimeExceeded> UsersWithUnproductiveTimeExceeded { get; set; }
    }

    /// <summary>
    /// One flagged user: identity fields plus a double productivity index.
    /// </summary>
    public class UserWithProductivityIndexBelowThreshold
    {
        public string Email { get; set; }
        public string FullName { get; set; }
        public double ProductivityIndex { get; set; }
        public int UserId { get; set; }
        public string UserName { get; set; }
    }

    /// <summary>
    /// The same identity fields, with the unproductive time held as a TimeSpan rather than a
    /// number.
    /// </summary>
    public class UserWithUnproductiveTimeExceeded
    {
        public string Email { get; set; }
        public string FullName { get; set; }
        public TimeSpan UnproductiveTime { get; set; }
        public int UserId { get; set; }
        public string UserName { get; set; }
    }
}
