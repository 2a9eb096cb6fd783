/*
 * Plain view with an id, name, an int Order and a Show flag. Seven of BaseView's eight
 * discriminator values deserialize to it.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFiltering
{
    public class ViewSimple : BaseView
    {
        [Required]
        public Guid Id { get; set; }

        [Required]
        public string Name { get; set; }

        [Required]
        public int Order { get; set; }

        [Required]
        public bool Show { get; set; }
    }
}
