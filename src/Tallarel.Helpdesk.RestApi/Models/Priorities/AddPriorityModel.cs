/*
 * Request body for creating a priority, holding only its required name.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestApi.Models.Priorities
{
    public class AddPriorityModel
    {
        [Required]
        public string Name { get; set; }
    }
}
