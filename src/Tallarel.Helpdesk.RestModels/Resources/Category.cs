/*
 * Category with a string id, a name and a flag marking it as default.
 */
namespace Tallarel.Helpdesk.RestModels.Resources
{
	public class Category
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public bool Default { get; set; }
    }
}
