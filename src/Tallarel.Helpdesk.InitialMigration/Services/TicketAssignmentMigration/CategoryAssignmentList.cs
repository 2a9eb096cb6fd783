/*
 * Tracks which user ids are assigned to each migrated category GUID. The constructor fixes the set
 * of categories. Assignments are then added without duplicates, and categories that are still
 * empty can be given a whole user list. Queries report a user's categories or whether the user
 * appears in every category.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.Helpdesk.InitialMigration.Services.TicketAssignmentMigration
{
    public class CategoryAssignmentList
    {
        private Dictionary<Guid, List<int>> _categoryAssignments = new Dictionary<Guid, List<int>>();

        public CategoryAssignmentList(List<Guid> migratedCategories)
        {
            // Dictionary.Add throws if the same category GUID appears twice in the input list.
            migratedCategories.ForEach(c => _categoryAssignments.Add(c, new List<int>()));
        }

        public void AddCategoryAssignment(Guid categoryId, int userId)
        {
            // An unknown category GUID throws KeyNotFoundException from the indexer. A user
            // already in the category is skipped.
            if (_categoryAssignments[categoryId].Contains(userId) == false)
            {
                _categoryAssignments[categoryId].Add(userId);
            }
        }

        public void AssignEmptyCategories(List<int> userList)
        {
            // ToList takes a snapshot so the dictionary is not changed while it is being
            // enumerated. Every empty category receives the same list instance, so a later
            // addition to one changes all of them and the caller's list.
            _categoryAssignments
                .Where(ca => ca.Value.Count == 0)
                .ToList()
                .ForEach(ca => _categoryAssignments[ca.Key] = userList);
        }

        public int Count()
        {
            return _categoryAssignments.Count;
        }

        public List<Guid> GetAssignedCategories(int userId)
        {
            return _categoryAssignments
                .Where(ca => ca.Value.Contains(userId))
                .Select(ca => ca.Key)
                .ToList();
        }

        /// <summary>
        /// With no categories, All returns true, so any user counts as being in all categories.
        /// </summary>
        public bool IsInAllCategories(int userId)
        {
            return _categoryAssignments
                .All(ca => ca.Value.Contains(userId));
        }
    }
}
