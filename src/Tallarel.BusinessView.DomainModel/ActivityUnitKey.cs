/*
 * Builds a value key that identifies one activity unit by its start, user id, product name,
 * original file name, company and host, from either raw values or one of several activity records.
 * Application-only records leave Host empty, website records copy their website's host, and
 * private units leave all four text fields empty. Equality and hashing both use exactly these six
 * fields, so the key works in dictionaries such as the per-type buckets of ProcessingCache. For
 * example, two website units for user 5 that start at the same time and have the same application
 * are equal keys only if their hosts also match.
 */
namespace Tallarel.BusinessView.DomainModel
{
    using System;
    using DomainModel.Applications;
    using DomainModel.Websites;

    public class ActivityUnitKey : IEquatable<ActivityUnitKey>
    {
        public DateTime StartOfUnit { get; }
        public int UserId { get; }
        public string ProductName { get; }
        public string OriginalFileName { get; }
        public string Company { get; }
        public string Host { get; }
        
        /// <summary>
        /// Stores the given values unchanged and sets Host to empty, which matches the keys built
        /// from application units below.
        /// </summary>
        public ActivityUnitKey(DateTime startOfUnit, int userId, string productName, string originalFileName,
            string company)
        {
            StartOfUnit = startOfUnit;
            UserId = userId;
            ProductName = productName;
            OriginalFileName = originalFileName;
            Company = company;
            Host = string.Empty;
        }

        /// <summary>
        /// Reads the three application fields through the Application navigation, so that
        /// navigation has to be loaded before this runs.
        /// </summary>
        public ActivityUnitKey(UserApplicationActivityUnit applicationActivity)
        {
            StartOfUnit = applicationActivity.StartOfUnit;
            UserId = applicationActivity.UserId;
            OriginalFileName = applicationActivity.Application.OriginalFileName;
            ProductName = applicationActivity.Application.ProductName;
            Company = applicationActivity.Application.Company;
            Host = string.Empty;
        }

        public ActivityUnitKey(UserDailyApplicationActivity applicationActivity)
        {
            StartOfUnit = applicationActivity.StartOfUnit;
            UserId = applicationActivity.UserId;
            OriginalFileName = applicationActivity.Application.OriginalFileName;
            ProductName = applicationActivity.Application.ProductName;
            Company = applicationActivity.Application.Company;
            Host = string.Empty;
        }
        
        /// <summary>
        /// Website units add Website.Host, so the same application in the same unit yields a
        /// separate key for each host.
        /// </summary>
        public ActivityUnitKey(UserWebsiteActivityUnit applicationActivity)
        {
            StartOfUnit = applicationActivity.StartOfUnit;
            UserId = applicationActivity.UserId;
            OriginalFileName = applicationActivity.Application.OriginalFileName;
            ProductName = applicationActivity.Application.ProductName;
            Company = applicationActivity.Application.Company;
            Host = applicationActivity.Website.Host;
        }
        
        public ActivityUnitKey(UserDailyWebsiteActivity applicationActivity)
        {
            StartOfUnit = applicationActivity.StartOfUnit;
            UserId = applicationActivity.UserId;
            OriginalFileName = applicationActivity.Application.OriginalFileName;
            ProductName = applicationActivity.Application.ProductName;
            Company = applicationActivity.Application.Company;
            Host = applicationActivity.Website.Host;
        }

        /// <summary>
        /// Private units have no application, so all four text fields are empty. Two private units
        /// of user 5 that start at the same time therefore give equal keys, whatever their
        /// durations.
        /// </summary>
        public ActivityUnitKey(PrivateActivityUnit privateActivityUnit)
        {
            StartOfUnit = privateActivityUnit.StartOfUnit;
            UserId = privateActivityUnit.UserId;
            OriginalFileName = string.Empty;
            ProductName = string.Empty;
            Company = string.Empty;
            Host = string.Empty;
        }

        /// <summary>
        /// XORs the hashes of all six fields. Equal keys always hash alike because Equals compares
        /// exactly these six fields.
        /// </summary>
        public override int GetHashCode()
        {
            return UserId ^ StartOfUnit.GetHashCode() ^ ProductName.GetHashCode() ^
                   OriginalFileName.GetHashCode() ^ Company.GetHashCode() ^ Host.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // The is test also accepts subclasses, so the cast below succeeds for them.
            if (!(obj is ActivityUnitKey))
            {
                return false;
            }

            var key = (ActivityUnitKey)obj;
            return UserId == key.UserId && StartOfUnit == key.StartOfUnit &&
                   OriginalFileName == key.OriginalFileName &&
                   ProductName == key.ProductName && Company == key.Company && Host == key.Host;
        }

        public bool Equals(ActivityUnitKey other)
        {
            // Uses the same six-field comparison as Equals(object), typed so that generic
            // collections avoid the cast. String == compares contents ordinally.
            return other != null && UserId == other.UserId && StartOfUnit == other.StartOfUnit &&
                   OriginalFileName == other.OriginalFileName &&
                   ProductName == other.ProductName && Company == other.Company && Host == other.Host;
        }
    }
}
