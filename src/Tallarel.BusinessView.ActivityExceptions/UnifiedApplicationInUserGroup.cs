/*
 * Pairs an application with a flag marking whether it has an activity exception, as returned by
 * the service's per-group application query.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.BusinessView.DomainModel;

namespace Tallarel.BusinessView.ActivityExceptions
{
    public class UnifiedApplicationInUserGroup
    {
        [Required]
        public UnifiedApplication Application { get; set; }
        [Required]
        public bool IsException { get; set; }
    }
}
