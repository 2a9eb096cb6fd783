/*
 * Request shapes for a bulk update. A list of item references, each an id and a type, gets an
 * optional category and productivity level.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Tallarel.BusinessView.DomainModel;

namespace Tallarel.BusinessView.RestModels.Application
{
    public class PutApplicationModel
    {
        [Required]
        public int Id { get; set; }

        [Required]
        public Resources.Applications.ApplicationType ApplicationType { get; set; }
    }

    public class PutUpdateApplicationsModel
    {
        public List<PutApplicationModel> Applications { get; set; }
        /// <summary>
        /// The category id is sent as a string here, while ApplicationUpdate uses a Guid.
        /// </summary>
        public string CategoryId { get; set; }
        public ProductivityLevel? ProductivityType { get; set; }
    }
}
