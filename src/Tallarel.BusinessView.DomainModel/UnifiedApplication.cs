/*
 * Presents an application with its productivity, type, category, optional first detection date,
 * icon flag and original name. Identity comes only from Id and ApplicationType.
 */
namespace Tallarel.BusinessView.DomainModel
{
    using System;
    using System.ComponentModel.DataAnnotations;

    public class UnifiedApplication
    {
        [Required]
        public int Id { get; set; }

        public string FriendlyName { get; set; }

        [Required]
        public ProductivityLevel Productivity { get; set; }

        [Required]
        public UnifiedApplicationType ApplicationType { get; set; }

        [Required]
        public SimpleCategory Category { get; set; }

        public DateTime? FirstDetectionDate { get; set; }
        
        [Required]
        public bool HasIcon { get; set; }
        
        [Required]
        public string OriginalName { get; set; }

        /// <summary>
        /// Two entries with Id 7 but different ApplicationType values are unequal. With the same
        /// type they are equal even when their names or categories differ.
        /// </summary>
        public override bool Equals(object obj)
        {
            var application = obj as UnifiedApplication;
            if (application == null)
            {
                return false;
            }

            return application.Id == Id && application.ApplicationType == ApplicationType;
        }

        /// <summary>
        /// Hashes the same two fields that Equals compares, so equal objects hash alike in sets and
        /// dictionary keys.
        /// </summary>
        public override int GetHashCode()
        {
            return Id.GetHashCode() ^ ApplicationType.GetHashCode();
        }
    }
}
