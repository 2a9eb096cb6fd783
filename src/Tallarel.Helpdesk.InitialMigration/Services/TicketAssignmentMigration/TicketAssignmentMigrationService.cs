/*
 * Builds ticket assignment rules from legacy users, companies and category-user links, and writes
 * them through the write-model context. Every company is first inserted as a department. The
 * method then keeps only users who are not end users, are not deleted, are mapped and have some
 * department access. Category-user links fill a CategoryAssignmentList, and categories with no
 * users receive every kept user. Each kept user gets at most one rule, with category and
 * department rows. If no rule is created, one catch-all rule goes to the default user.
 */
using Tallarel.Helpdesk.InitialMigration.DataAccess;
using Tallarel.Helpdesk.InitialMigration.JsonParse.UserAccessRights;
using Tallarel.Helpdesk.InitialMigration.ModelMappings;
using Tallarel.Helpdesk.InitialMigration.ReadModel;
using Tallarel.Helpdesk.InitialMigration.WriteModel;
using NLog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Tallarel.Helpdesk.InitialMigration.Services.TicketAssignmentMigration
{
    public class TicketAssignmentMigrationService
    {
        /// <summary>
        /// One parser, created in the constructor, serves every user.
        /// </summary>
        private UserAccessRightsParser _parser;
        private IWriteModelContext _writeModelContext;
        private Logger _logger = LogManager.GetCurrentClassLogger();

        public TicketAssignmentMigrationService(IWriteModelContext writeModelContext)
        {
            _writeModelContext = writeModelContext;
            _parser = new UserAccessRightsParser();
        }

        public void ImportTicketAssignmentRules(
            ReadOnlyCollection<FaUser> faUserList,
            ReadOnlyCollection<Company> companyList,
            ReadOnlyCollection<HdCategoryUser> hdCategoryUserList,
            CategoryMappings categoryMappings,
            UserMappings userMappings)
        {
            _logger.Info("Importing departments.");
            MigrateDepartments(companyList.ToList());
            // This list holds all company ids. It is used both to parse access rights and to work
            // out included and excluded departments.
            var departmentList = companyList.Select(c => c.CompanyId).ToList();
            var userAssignmentList = GetAssignedUsers(faUserList.ToList(), departmentList, userMappings);

            _logger.Info("Building category assignment rules.");
            // Category links whose mapped category is missing from this list make
            // AddCategoryAssignment throw KeyNotFoundException.
            var categoryAssignmentList = new CategoryAssignmentList(categoryMappings.GetNewCategories());
            foreach (var hdCategoryUser in hdCategoryUserList)
            {
                _logger.Trace($"Resolving category assignments for a category-to-user entity [{hdCategoryUser.Id}].");

                categoryAssignmentList.AddCategoryAssignment(
                    categoryMappings.MapCategory(hdCategoryUser.HdDictionaryItemId).Id,
                    userMappings.MapUser(hdCategoryUser.HdUserId));
            }
            _logger.Trace("Resolving category assignments for empty categories.");
            // This step runs after all links are added, so only categories that no link touched
            // receive the full list of kept user ids.
            categoryAssignmentList.AssignEmptyCategories(
                userAssignmentList.Select(u => u.UserId).ToList());

            _logger.Info("Creating ticket assignment rules.");
            // Counts only the rules actually inserted. A user with no categories adds nothing.
            int ticketAssignmentCount = 0;
            foreach (var userAssignment in userAssignmentList)
            {
                _logger.Trace($"Creating ticket assignment rules for user [{userAssignment.UserId}].");
                if (CreateTicketAssignmentRule(userAssignment, categoryAssignmentList, departmentList))
                {
                    ticketAssignmentCount++;
                }
            }
            // This happens, for example, when no user passed the filter and at least one category
            // exists, so nobody is in any category.
            if (ticketAssignmentCount == 0)
            {
                _logger.Trace("No rules created. Adding a fallback rule.");
                AddFallbackRule(userMappings.GetDefaultUser());
            }
            _logger.Trace("Imported all ticket assignment rules.");
        }

        /// <summary>
        /// Inserts one active rule for the given user that covers all categories, all departments
        /// and tickets without a department. No category or department rows are needed.
        /// </summary>
        private void AddFallbackRule(int userId)
        {
            var ticketAssignment = new TicketAssignment
            {
                Id = Guid.NewGuid(),
                CreationDate = DateTime.UtcNow,
                UserId = userId,
                IsActive = true,
                AssignmentCategoryCondition = AssignmentCategoryEnum.AllCategories,
                AssignmentDepartmentCondition = AssignmentDepartmentEnum.AllDepartmentsAndWithoutDepartment
            };

            _writeModelContext.InsertTicketAssignment(ticketAssignment);
        }

        /// <summary>
        /// Writes one rule and its rows for the user and returns true. It returns false without
        /// writing anything when the user is in no category and not in all of them.
        /// </summary>
        private bool CreateTicketAssignmentRule(
            UserAssignment userAssignment,
            CategoryAssignmentList categoryAssignmentList,
            List<int> departmentList)
        {
            var userInAllCategories = categoryAssignmentList.IsInAllCategories(userAssignment.UserId);
            // Despite its name, this list holds the category GUIDs the user is assigned to.
            var userDepartmentList = categoryAssignmentList.GetAssignedCategories(userAssignment.UserId);
            // With zero categories, userInAllCategories is true, so a rule with AllCategories is
            // still created.
            if (!userInAllCategories && userDepartmentList.Count == 0)
            {
                return false;
            }
            var ticketAssignmentGuid = Guid.NewGuid();
            var ticketAssignment = new TicketAssignment
            {
                Id = ticketAssignmentGuid,
                CreationDate = DateTime.UtcNow,
                UserId = userAssignment.UserId,
                IsActive = true
            };

            var newTicketAssignmentCategories =
                new List<TicketAssignmentCategory>();
            // AllCategories needs no category rows. SelectedCategories writes one row per assigned
            // category GUID.
            if (userInAllCategories)
            {
                ticketAssignment.AssignmentCategoryCondition = AssignmentCategoryEnum.AllCategories;
            }
            else
            {
                ticketAssignment.AssignmentCategoryCondition = AssignmentCategoryEnum.SelectedCategories;
                userDepartmentList.ForEach(uc => 
                {
                    var ticketAssignmentCategory = new TicketAssignmentCategory
                    {
                        TicketAssignment_Id = ticketAssignmentGuid,
                        Category_Id = uc
                    };
                    newTicketAssignmentCategories.Add(ticketAssignmentCategory);
                });
            }

            var newTicketAssignmentDepartments =
                new List<TicketAssignmentDepartment>();
            // Default-department branch. With departments {1,2,3}: excluded {} gives
            // AllDepartmentsAndWithoutDepartment; excluded {2} gives
            // SelectedDepartmentsAndWithoutDepartment with rows "1" and "3"; excluded {1,2,3}
            // gives WithoutDepartment with no rows.
            if (userAssignment.AssignedDepartments.IsDefaultDepartmentAssigned)
            {
                var excludedDepartments = userAssignment.AssignedDepartments.ExcludedDepartmentList;
                if (excludedDepartments.Count == 0)
                {
                    ticketAssignment.AssignmentDepartmentCondition = AssignmentDepartmentEnum.AllDepartmentsAndWithoutDepartment;
                }
                else
                {
                    var assignedDepartments = departmentList.Where(d => !excludedDepartments.Contains(d)).ToList();
                    if (assignedDepartments.Count == 0)
                    {
                        ticketAssignment.AssignmentDepartmentCondition = AssignmentDepartmentEnum.WithoutDepartment;
                    }
                    else
                    {
                        ticketAssignment.AssignmentDepartmentCondition = AssignmentDepartmentEnum.SelectedDepartmentsAndWithoutDepartment;
                        assignedDepartments.ForEach(ned =>
                        {
                            var ticketAssignmentDepartment = new TicketAssignmentDepartment
                            {
                                TicketAssignment_Id = ticketAssignmentGuid,
                                Department_Id = ned.ToString()
                            };
                            newTicketAssignmentDepartments.Add(ticketAssignmentDepartment);
                        });
                    }
                }
            }
            else
            {
                // Explicit-list branch. With departments {1,2,3}: assigned {1,2,3} gives
                // AllDepartments with no rows; assigned {1,3} gives SelectedDepartments, with one
                // row per id in the assigned list itself.
                var assignedDepartments = userAssignment.AssignedDepartments.AssignedDepartmentList;
                var notAssignedDepartments = departmentList.Where(d => !assignedDepartments.Contains(d)).ToList();
                if (notAssignedDepartments.Count == 0)
                {
                    ticketAssignment.AssignmentDepartmentCondition = AssignmentDepartmentEnum.AllDepartments;
                }
                else
                {
                    ticketAssignment.AssignmentDepartmentCondition = AssignmentDepartmentEnum.SelectedDepartments;
                    assignedDepartments.ForEach(dp =>
                    {
                        var ticketAssignmentDepartment = new TicketAssignmentDepartment
                        {
                            TicketAssignment_Id = ticketAssignmentGuid,
                            Department_Id = dp.ToString()
                        };
                        newTicketAssignmentDepartments.Add(ticketAssignmentDepartment);
                    });
                }
            }

            // The rule is inserted before its category and department rows, which reference it
            // through TicketAssignment_Id.
            _writeModelContext.InsertTicketAssignment(ticketAssignment);
            newTicketAssignmentCategories.ForEach(c => _writeModelContext.InsertTicketAssignmentCategory(c));
            newTicketAssignmentDepartments.ForEach(d => _writeModelContext.InsertTicketAssignmentDepartment(d));
            return true;
        }

        /// <summary>
        /// The Where filter is lazy and runs as the foreach enumerates. bool.Parse throws
        /// FormatException for an IsDeleted value other than true or false.
        /// </summary>
        private List<UserAssignment> GetAssignedUsers(
            List<FaUser> faUserList,
            List<int> departmentList,
            UserMappings userMappings)
        {
            var users = faUserList
                .Where(u => UserMigrationService.MapRole(u.Role) != UserRole.EndUser
                    && bool.Parse(u.IsDeleted) == false
                    && userMappings.IsMapped(u.Id));
            var userAssignmentList = new List<UserAssignment>();

            foreach (var user in users)
            {
                _logger.Trace($"Resolving department assignments for user [{user.Id}] \"{user.FullName}\".");

                var assignedDepartments = _parser.GetAssignedDepartments(user.AccessRights, departmentList);
                // Users whose access rights yield neither the default department nor any listed
                // department are dropped. They get no rule and are not handed empty categories.
                if (assignedDepartments.IsDefaultDepartmentAssigned || assignedDepartments.AssignedDepartmentList.Count > 0)
                {
                    var userAssignment = new UserAssignment
                    {
                        UserId = user.Id,
                        AssignedDepartments = assignedDepartments
                    };
                    userAssignmentList.Add(userAssignment);
                }
            }
            return userAssignmentList;
        }

        /// <summary>
        /// Inserts one Department per company, with the company id as a string for its id (42
        /// becomes "42") and the company name. Description and parent ids are not carried over.
        /// </summary>
        private void MigrateDepartments(List<Company> companyList)
        {
            companyList.ForEach(
                d =>
                {
                    var department = new Department
                    {
                        Id = d.CompanyId.ToString(),
                        Name = d.Name
                    };
                    _writeModelContext.InsertDepartment(department);
                });
        }
    }
}
