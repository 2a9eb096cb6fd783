/*
 * Describes a free work day by its date, string id and title, each marked [Required].
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements
{
    public class FreeWorkDay
    {
        [Required]
        public DateTime Date { get; set; }

        [Required]
        public string Id { get; set; }

        [Required]
        public string Title { get; set; }
    }
}
