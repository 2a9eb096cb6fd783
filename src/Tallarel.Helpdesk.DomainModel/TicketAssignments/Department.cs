/*
 * Plain settable record of a department, holding its NMS identifier and its name.
 */
namespace Tallarel.Helpdesk.DomainModel.TicketAssignments
{
    public class Department
    {
        /// <summary>
        /// NMS department ID
        /// </summary>
        public string Id { get; set; }

        public string Name { get; set; }

        public Department()
        {
        }
    }
}
