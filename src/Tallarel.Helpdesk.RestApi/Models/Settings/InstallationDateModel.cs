/*
 * Settings body carrying a single required installation date.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestApi.Models.Settings
{
    public class InstallationDateModel
    {
        [Required]
        public DateTime Date { get; set; }
    }
}
