/*
 * Holds a department keyed by an integer id, with a name and a Deleted flag that the two-argument
 * constructor sets to false.
 */
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Interoperability.DomainModel.Departments
{
    public class Department : IEntity<int>
    {
        public Department(int id, string name)
        {
            Id = id;
            Name = name;
            Deleted = false;
        }

        public Department()
        {
        }

        public bool Deleted { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
