/*
 * Validates a NewTicketAssignment request and builds a TicketAssignment from it. The user comes
 * from IUserService, categories from ICategoryRepository and the known departments from
 * IDeviceRemoteModule. Condition texts are parsed ignoring case. Categories are loaded only for
 * the Equals condition, and departments only when the AssignedToDepartment flag is set. Failed
 * user or category lookups become ArgumentException<TicketAssignment> naming the missing id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Conditionals;
using Tallarel.Helpdesk.CategoriesAndPriorities;
using Tallarel.Helpdesk.DomainCore.Repository;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Exceptions;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.Users;
using Tallarel.Helpdesk.Devices;

namespace Tallarel.Helpdesk.Application.TicketAssignments
{
    public class TicketAssignmentFactory : ITicketAssignmentFactory
    {
        private readonly ICategoryRepository _categoryRepository;
        private readonly IDeviceRemoteModule _deviceRemoteModule;
        private readonly IUserService _userService;

        public TicketAssignmentFactory(ICategoryRepository categoryRepository,IDeviceRemoteModule deviceRemoteModule, IUserService userService)
        {
            _categoryRepository = categoryRepository;
            _deviceRemoteModule = deviceRemoteModule;
            _userService = userService;
        }

        public TicketAssignment Create(NewTicketAssignment newTicketAssignment)
        {
            try
            {

                // The user is loaded first, so an unknown user fails before any condition text is
                // parsed.
                var user = _userService.Get(newTicketAssignment.UserId);
                var category = (AssignmentCategoryCondition)Enum.Parse(typeof(AssignmentCategoryCondition), 
                    newTicketAssignment.AssignmentCategoryCondition, true);
                
                var departmentCondition = (AssignmentDepartmentCondition)Enum.Parse(typeof(AssignmentDepartmentCondition), newTicketAssignment.AssignmentDepartmentCondition, true);
                // For any condition other than Equals, the requested category ids are ignored and
                // the list stays empty.
                var categories = category == AssignmentCategoryCondition.Equals ? GetCategories(newTicketAssignment.Categories) : Enumerable.Empty<Category>();
                // Any condition other than NoCategory needs at least one loaded category:
                // NoCategory with no ids passes, while Equals with an empty or null id list
                // throws.
                Require.IsTrue<ArgumentException<TicketAssignment>>(category == AssignmentCategoryCondition.NoCategory || categories.Any(), () => new ArgumentException<TicketAssignment>("At least one category is required"));
                // The department condition is tested as a bit flag, and the full department list
                // is fetched from the remote module only when AssignedToDepartment is set.
                var departments = ((departmentCondition & AssignmentDepartmentCondition.AssignedToDepartment) == AssignmentDepartmentCondition.AssignedToDepartment)
                    ? _deviceRemoteModule.GetDepartments()
                    : Enumerable.Empty<Department>();
                Require.IsTrue<ArgumentException<TicketAssignment>>((departmentCondition & AssignmentDepartmentCondition.AssignedToDepartment) != AssignmentDepartmentCondition.AssignedToDepartment ||
                  (newTicketAssignment.Departments != null && newTicketAssignment.Departments.Any()), () => new ArgumentException<TicketAssignment>("At least one department is required"));
                // Every requested id must appear among the fetched department Ids; for example,
                // requested {A, B} against known {A} leaves {B} after Except and throws.
                Require.IsTrue<ArgumentException<TicketAssignment>>(
                    !departmentCondition.HasFlag(AssignmentDepartmentCondition.AssignedToDepartment) ||
                    ((newTicketAssignment.Departments != null && newTicketAssignment.Departments.Any()) && 
                        !(newTicketAssignment.Departments.Except(departments.Select(x => x.Id))).Any()), () => new ArgumentException<TicketAssignment>("At least one of departments does not exist."));

                // When the flag is not set, departments is empty, so the Contains lambda never
                // runs even if Departments is null.
                return new TicketAssignment(user, newTicketAssignment.IsActive, category, departmentCondition, 
                categories, departments.Where(d => newTicketAssignment.Departments.Contains(d.Id)));
            }
            catch (NotFoundException<User> ex)
            {
                // Catching here works because GetCategories materialises its lookups with ToList
                // inside the try.
                throw new ArgumentException<TicketAssignment>("User " + ex.EntityId + " does not exist.");
            }
            catch (NotFoundException<Category> ex)
            {
                throw new ArgumentException<TicketAssignment>("Category " + ex.EntityId + " does not exist.");
            }
        }

        private IEnumerable<Category> GetCategories(IEnumerable<string> categories)
        {
            // A malformed id makes new Guid throw FormatException, which the catch blocks in
            // Create do not handle.
            return categories == null ? Enumerable.Empty<Category>() : categories.Select(x => new Guid(x)).Select(categoryId => _categoryRepository.Get(categoryId)).ToList();
        }
    }
}
