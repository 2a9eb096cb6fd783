using System.ComponentModel.DataAnnotations;

namespace Tallarel.BusinessView.Domain.Model.Users.Group.Rest
{
    /// <summary>
    /// Rest model object for simple usergroup definition
    /// </summary>
    public class SimpleGroup
    {
        /// <summary>
        /// Id of the group
        /// </summary>
        [Required]
        public int Id { get; set; }

        /// <summary>
        /// Name of the group
        /// </summary>
        [Required]
        public string Name { get; set; }
    }
}
