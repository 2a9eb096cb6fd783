/*
 * Identifies an application by its original file name, product name and company, so it can serve
 * as a dictionary or cache key. Equality compares the three strings ordinally, which makes the
 * comparison case-sensitive. The extension method builds a key from a LinkedApplicationActivity.
 * It turns nulls into empty strings and trims and lower-cases each field, so activities that
 * differ only in letter case or surrounding whitespace produce equal keys.
 */
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.BusinessView.DomainModel.Websites;

namespace Tallarel.BusinessView.ActivityCompactingHost.DictionaryBuilding
{
    public class ApplicationCacheKey
    {
        public ApplicationCacheKey(string originalFileName, string productName, string company)
        {
            this.ProductName = productName;
            this.Company = company;
            this.OriginalFileName = originalFileName;
        }

        public string Company { get; }

        public string OriginalFileName { get; }

        public string ProductName { get; }

        public override bool Equals(object obj)
        {
            if (obj == null || (!(obj is ApplicationCacheKey)))
            {
                return false;
            }

            var other = (ApplicationCacheKey)obj;
            // All three fields must match exactly, character by character.
            return string.CompareOrdinal(this.ProductName, other.ProductName) == 0 &&
                    string.CompareOrdinal(this.Company, other.Company) == 0 &&
                    string.CompareOrdinal(this.OriginalFileName, other.OriginalFileName) == 0;
        }

        public override int GetHashCode()
        {
            // Each field's hash is multiplied in and XORed in turn, and unchecked lets the
            // multiplication wrap on overflow instead of throwing.
            unchecked
            {
                int hash = (int)2166136261;
                hash = (hash * 16777619) ^ this.ProductName.GetHashCode();
                hash = (hash * 16777619) ^ this.Company.GetHashCode();
                hash = (hash * 16777619) ^ this.OriginalFileName.GetHashCode();
                return hash;
            }
        }
    }

    public static class ApplicationCacheKeyExtensions
    {
        public static ApplicationCacheKey ToApp(this LinkedApplicationActivity e)
        {
            // The argument order is file name, product, company. No argument is ever null here, so
            // GetHashCode can read each property.
            return new ApplicationCacheKey((e.OriginalFileName ?? string.Empty).Trim().ToLower(),
                (e.ProductName ?? string.Empty).Trim().ToLower(),
                (e.Company ?? string.Empty).Trim().ToLower());
        }
    }
}
