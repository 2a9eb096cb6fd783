/*
 * Keeps a department's name and a soft-delete flag, and reports each change as a domain event
 * through the inherited PublishEvent. Create sets the name and raises a created event. Update
 * either revives a deleted department or compares the new name with the current one. Delete sets
 * the flag once, and a later Update brings the department back.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;
using Tallarel.nVisionDotNet.Common.Domain.Updates;
using Tallarel.nVisionDotNet.Interoperability.Domain.Departments.Events;
using Tallarel.nVisionDotNet.Interoperability.Domain.Departments.Updates;

namespace Tallarel.nVisionDotNet.Interoperability.Domain.Departments
{
    public class Department : AggregateRoot<int>, IVersionedEntity
    {
        public Department(int id) : base(id)
        {
        }

        private Department() { }
        public string Name { get; set; }

        public bool Deleted { get; private set; }
        public uint Version { get; private set; }

        public static Department Create(int id, DepartmentUpdateModel updateModel)
        {
            var department = new Department(id)
            {
                Name = updateModel.Name,
            };

            department.PublishEvent(new DepartmentCreatedEvent(id));

            return department;
        }

        public void Update(DepartmentUpdateModel updateModel)
		{
			// A deleted department is revived, not compared: the name is overwritten and a created
			// event is raised, so this call never raises an updated event.
			if (Deleted)
			{
                Deleted = false;
                Name = updateModel.Name;

                PublishEvent(new DepartmentCreatedEvent(Id));

                return;
            }

            PropertyUpdated<string>? nameUpdate = null;

            bool shouldPublishEvent = false;

            // String != compares by value and case. "Sales" against "sales" raises an event with
            // old "Sales" and new "sales". Equal names raise nothing.
            if (updateModel.Name != Name)
            {
                nameUpdate = new PropertyUpdated<string>(Name, updateModel.Name);
                Name = updateModel.Name;
                shouldPublishEvent = true;
            }

            if (shouldPublishEvent)
            {
                PublishEvent(new DepartmentUpdatedEvent(Id)
                {
                    Name = nameUpdate,
                });
            }
        }

        public void Delete()
        {
            // Repeated deletes return here, so only the first one raises DepartmentDeletedEvent.
            if (Deleted)
            {
                return;
            }

            Deleted = true;

            PublishEvent(new DepartmentDeletedEvent(Id));
        }
    }
}
