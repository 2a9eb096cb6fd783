/*
 * Carries one Guid, under the lowercase name id, identifying a created activity exception.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.BusinessView.RestModels.ActivityExceptions
{
    public class NewActivityExceptionId
    {
        [Required]
        public Guid id { get; set; }
    }
}
