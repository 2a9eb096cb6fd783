/*
 * A dictionary key that tells applications and websites apart even when their int Ids match, by
 * pairing the Id with a UnifiedApplicationType.
 */
namespace Tallarel.BusinessView.DomainModel.Applications
{
    public class ApplicationDictionaryKey
    {
        public ApplicationDictionaryKey(Websites.Website website)
        {
            Id = website.Id;
            ApplicationType = UnifiedApplicationType.Website;
        }

        public ApplicationDictionaryKey(Application application)
        {
            Id = application.Id;
            ApplicationType = UnifiedApplicationType.Application;
        }

        public int Id { get;  }
        public UnifiedApplicationType ApplicationType { get; }

        /// <summary>
        /// Application keys hash to Id and website keys to -Id, so application 5 hashes to 5 and
        /// website 5 to -5; with Id 0 both hash alike and Equals separates them by type.
        /// </summary>
        public override int GetHashCode()
        {
            if (ApplicationType == UnifiedApplicationType.Application) return Id;
            else return -1 * Id;
        }

        public override bool Equals(object other)
        {
            if (other == null || !(other is ApplicationDictionaryKey)) return false;
            ApplicationDictionaryKey o = (ApplicationDictionaryKey)other;

            return o.ApplicationType == ApplicationType && Id == o.Id;
        }
    }
}
