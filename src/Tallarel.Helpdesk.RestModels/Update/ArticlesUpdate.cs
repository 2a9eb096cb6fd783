/*
 * Defines the CategoryId update shared by article updates, and a bulk form that pairs it with a
 * required list of article ids.
 */
using Tallarel.Vision.Web.PropertyUpdater;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Update
{
    public abstract class BaseArticleUpdate
    {
        public PropertyUpdater<string> CategoryId { get; set; }
    }

    public class ArticlesUpdate : BaseArticleUpdate
    {
        [Required]
        public IEnumerable<string> Ids { get; set; }
    }
}
