/*
 * Answers questions about user groups: which users are in a group, which groups a user or
 * supervisor has, and per-group detail rows with user counts and supervisors. Most methods compose
 * LINQ queries over the user and group repositories and return them as IQueryable, so nothing runs
 * until the caller enumerates the result. Most queries skip users or groups whose Deleted flag is
 * set. The membership-details path walks the group tree held in each group's Members collection:
 * first breadth-first to build the tree, then depth-first per branch to find the branches that
 * contain the user.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.BusinessView.Domain.Interface.Users;
using Tallarel.BusinessView.Domain.Interface.Users.Group;
using Tallarel.BusinessView.Domain.Model.Users;
using Tallarel.BusinessView.Domain.Model.Users.Group;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.DomainCore;
using System.Collections;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.BusinessView.App.Service.Users.Group
{
    public class GroupsService : IGroupsService
    {
        private readonly ILocalUserGroupRepository _localUserGroupRepository;

        private readonly ILocalUserRepository _localUserRepository;

        public GroupsService(ILocalUserRepository localUserRepository, ILocalUserGroupRepository localUserGroupRepository)
        {
            _localUserRepository = localUserRepository;
            _localUserGroupRepository = localUserGroupRepository;
        }

        /// <summary>
        /// Matches the group against each user's AllGroups rather than MemberOf, and leaves out
        /// deleted users; the query is deferred.
        /// </summary>
        public IQueryable<User> GetUsersInGroup(int idGroup)
        {
            return _localUserRepository.GetAll()
                .Where(u => !u.Deleted)
                .Where(u => u.AllGroups.Any(group => group.UserGroupId == idGroup));
        }

        /// <summary>
        /// The repository applies the filters and order first, then the deleted and group
        /// conditions are added. Include eager-loads MemberOf for each returned user.
        /// </summary>
        public IQueryable<User> GetUsersInGroup(int idGroup, IEnumerable<IFilter<User>> filters,
            IOrder<User> order)
        {
            return ((IQueryable<User>)_localUserRepository.Get(filters, order))
                                       .Where(u => !u.Deleted)
                                       .Include(user => user.MemberOf)
                                       .Where(u => u.AllGroups.Any(group => group.UserGroupId == idGroup));
        }

        /// <summary>
        /// Unlike the other user queries, this does not check the user's Deleted flag; an unknown
        /// userId yields an empty sequence.
        /// </summary>
        public IQueryable<SimpleUserUserGroup> GetGroupsByUser(int userId)
        {
            return _localUserRepository.GetAll().Where(x => x.Id == userId).SelectMany(x => x.AllGroups);
        }

        /// <summary>
        /// The flag is written only when the updater marks it as changed. The value is set on the
        /// entity returned by the repository; nothing here saves it.
        /// </summary>
        public void Update(UserGroupSupervisorAccessUpdater updater)
        {
            if (updater.HasSupervisorAccessToProductivity.NeedsUpdate)
                _localUserGroupRepository.Get(updater.Id).HasSupervisorAccessToProductivity =
                    (bool) updater.HasSupervisorAccessToProductivity;
        }

        /// <summary>
        /// Returns null for an unknown group id. SupervisorUser comes out null when the supervisor
        /// is deleted or absent, because it is looked up among non-deleted users only.
        /// </summary>
        public UserGroupDetails GetUserGroupDetails(int groupId)
        {
            UserGroup group = _localUserGroupRepository.Get(groupId);

            if (group == null)
                return null;

            IQueryable<User> _users = _localUserRepository.GetAll().Where(u => !u.Deleted);

            return new UserGroupDetails
            {
                Id = group.Id,
                Name = group.Name,
                Description = group.Description,
                SupervisorUser = _users.FirstOrDefault(u => u.Id == group.IdSupervisor),
                UsersCount = _users.Count(u => u.AllGroups.Any(g => g.UserGroupId == group.Id)),
                MemberOf = group.MemberOf.ToList(),
                Members = group.Members.ToList(),
                HasSupervisorAccessToProductivity = group.HasSupervisorAccessToProductivity
            };
        }

        public IQueryable<UserGroupDetails> ToUserGroupDetails(IQueryable<UserGroup> groups,
            IOrder<UserGroupDetails> order)
        {
            // Counts non-deleted users per group id through AllGroups; a group with no such users
            // has no row here.
            IQueryable<IGrouping<int, SimpleUserUserGroup>> userCountsByGroups = _localUserRepository.GetAll()
                .Where(u => !u.Deleted)
                .SelectMany(u => u.AllGroups)
                .GroupBy(u => u.UserGroupId);
            var userCountList = userCountsByGroups.Select(g => new
            {
                GroupId = g.Key,
                UserCount = g.Count()
            });

            IQueryable<User> allUsersSimple = _localUserRepository.GetAll();

            IQueryable<UserGroup> membersGroups = _localUserGroupRepository.GetAll();

           // Left join with DefaultIfEmpty keeps every input group; a group missing from the count
           // rows gets 0, so a group whose only member is deleted shows UserCount 0.
           var groupsWithWhoseMembers =
                from g in groups
                join uc in userCountList on g.Id equals uc.GroupId into grouping
                from uc in grouping.DefaultIfEmpty()
                select new {
                    Group = g,
                    UserCount = uc == null ? 0 : uc.UserCount
                };

            // Second left join attaches the supervisor, or null when IdSupervisor matches no user.
            // This join uses all users, so unlike GetUserGroupDetails a deleted supervisor still
            // appears.
            var groupsWithWhoseMembersAndSupervisor =
                from g in groupsWithWhoseMembers
                join u in allUsersSimple on g.Group.IdSupervisor equals u.Id into grouping
                from s in grouping.DefaultIfEmpty()
                select new 
                {
                    Group = g.Group,
                    UserCount = g.UserCount,
                    Supervisor = s
                };

            var groupDetails = from x in groupsWithWhoseMembersAndSupervisor
                select new UserGroupDetails
                {
                    Id = x.Group.Id,
                    Name = x.Group.Name,
                    Description = x.Group.Description,
                    SupervisorUser = x.Supervisor,
                    UsersCount = x.UserCount,
                    MemberOf = x.Group.MemberOf,
                    Members = membersGroups.Where(g => g.MemberOf.Any(parent => parent.Id == x.Group.Id)).ToList(),
                    HasSupervisorAccessToProductivity = x.Group.HasSupervisorAccessToProductivity
                };

            // Ordering is applied to the finished detail projection, so it can sort on UsersCount
            // or SupervisorUser; a null order leaves the query unordered.
            if (order != null)
                groupDetails = order.Order(groupDetails);

            return groupDetails;
        }

        /// <summary>
        /// GetGroupsHierarchy throws when idGroup does not exist. MemberOfRootGroup checks only the
        /// user's direct MemberOf, not membership through sub-groups.
        /// </summary>
        public UserGroupMembershipDetails GetUserInGroupMembershipDetails(int idGroup, User user)
        {
			var groupsHierarchyTree = GetGroupsHierarchy(idGroup);
            return new UserGroupMembershipDetails
            {
                User = user,
				GroupsHierarchyTree = groupsHierarchyTree,
                SubGroups = GetFirstLevelGroupsUserBelongsTo(groupsHierarchyTree,user),
                MemberOfRootGroup = user.MemberOf.Any(group => !group.Deleted && group.Id == idGroup)
            };
        }

        /// <summary>
        /// Builds the tree breadth-first, with non-deleted Members as children. A group reachable
        /// through two parents gets a separate node under each parent.
        /// </summary>
        private GroupHierarchyTreeNode<UserGroup> GetGroupsHierarchy(int rootGroupId)
        {
            UserGroup rootGroup = _localUserGroupRepository.Get(rootGroupId);
            Require.IsTrue(rootGroup != null,
                () => new ArgumentException<int>($"Group with id:{rootGroupId} doesn't exists"));

            GroupHierarchyTreeNode<UserGroup> rootGroupNode = new GroupHierarchyTreeNode<UserGroup>(rootGroup, 0);
            Queue<GroupHierarchyTreeNode<UserGroup>> groupsQueue = new Queue<GroupHierarchyTreeNode<UserGroup>>();
            groupsQueue.Enqueue(rootGroupNode);
            // capNumber is passed to each child node and rises by one each time a level of the
            // queue is used up. Tracing root R with children A and B, where A has child C: A and B
            // are created while capNumber is still 0, then it becomes 1 and C gets 1. The root
            // node is also given 0.
            int capNumber = 0;
            int nodesOnCurrentLevel = 1;
            while (groupsQueue.Any())
            {
                GroupHierarchyTreeNode<UserGroup> current = groupsQueue.Dequeue();
                // A deleted child is skipped, and so is everything below it, since it is never
                // queued.
                foreach (UserGroup child in current.Root.Members.Where(g => g.Deleted==false))
                {
                    GroupHierarchyTreeNode<UserGroup> childNode = new GroupHierarchyTreeNode<UserGroup>(child, capNumber);
                    current.AddChild(childNode);
                    groupsQueue.Enqueue(childNode);
                }
                // nodesOnCurrentLevel counts the nodes left to dequeue on this level; when it hits
                // 0, every node on the next level is already queued, so the queue length is that
                // level's size.
                if (--nodesOnCurrentLevel == 0)
                {              
                    nodesOnCurrentLevel = groupsQueue.Count;
                    capNumber++;
                }
            }

            return rootGroupNode;
        }

        /// <summary>
        /// For each direct child of the root, searches its subtree depth-first for a group the user
        /// is directly a member of (deleted groups ignored). On a match the direct child is added,
        /// not the group that matched, so each direct child appears at most once.
        /// </summary>
        private List<UserGroup> GetFirstLevelGroupsUserBelongsTo(GroupHierarchyTreeNode<UserGroup> rootGroupNode,User user)
        {
            List<UserGroup> lowestLvlGroupsUserBelongsTo = new List<UserGroup>();
            var groupsToVisit = rootGroupNode.GetChildrens();
            foreach (GroupHierarchyTreeNode<UserGroup> groupToCheck in groupsToVisit)
            {
                Stack<GroupHierarchyTreeNode<UserGroup>> groupNodesStack = new Stack<GroupHierarchyTreeNode<UserGroup>>();
                groupNodesStack.Push(groupToCheck);
                while (groupNodesStack.Any())
                {
                    GroupHierarchyTreeNode<UserGroup> currNode = groupNodesStack.Pop();
                    if (user.MemberOf.Any(g => !g.Deleted && g.Id == currNode.Root.Id))
                    {
                        lowestLvlGroupsUserBelongsTo.Add(groupToCheck.Root);
                        // Leaves only this child's search; the outer loop moves on to the next
                        // direct child.
                        break;
                    }
                    var children = currNode.GetChildrens();
                    foreach (GroupHierarchyTreeNode<UserGroup> child in children)
                    {
                        groupNodesStack.Push(child);
                    }
                }
            }

            return lowestLvlGroupsUserBelongsTo;
        }

        /// <summary>
        /// Starts from the non-deleted groups the user supervises, optionally only those with
        /// HasSupervisorAccessToProductivity, then adds every non-deleted sub-group below them
        /// whatever its supervisor or flag.
        /// </summary>
        public IList<UserGroup> GetGroupsBySupervisor(int idSupervisor, bool withAccessToProductivity)
        {
            Expression<Func<UserGroup, bool>> predicate = g => g.IdSupervisor == idSupervisor && !g.Deleted;

            if (withAccessToProductivity)
                predicate = g =>
                    g.IdSupervisor == idSupervisor && g.HasSupervisorAccessToProductivity && !g.Deleted;

            List<UserGroup> groups = _localUserGroupRepository.GetAll().Where(predicate).ToList();

            // The loop reads groups.Count on each pass, so appended sub-groups are expanded in
            // turn. If A is supervised and A has member B, which has member C, the list becomes A,
            // B, C. The All check skips groups already listed, so each id appears once.
            for (int i = 0; i < groups.Count; i++)
                groups.AddRange(groups[i].Members.Where(g=> ! g.Deleted).ToArray().Where(g => groups.All(gg => gg.Id != g.Id)));

            return groups;
        }

        public IQueryable<UserGroupDetails> GetGroupDetails(IEnumerable<IFilter<UserGroup>> filters, int? idSupervisor,
            IOrder<UserGroupDetails> order)
        {
            IQueryable<UserGroup> groups = _localUserGroupRepository.Get(filters);

            if (idSupervisor.HasValue)
            {
                // When a supervisor is given, the id list is computed immediately and embedded in
                // the query, so only groups the supervisor can see with productivity access
                // remain.
                int[] groupIds = GetGroupsBySupervisor(idSupervisor.Value, true).Select(g => g.Id).ToArray();
                groups = groups.Where(g => groupIds.Contains(g.Id));
            }

            IQueryable<IGrouping<int, SimpleUserUserGroup>> userCountsByGroups = _localUserRepository.GetAll()
                .Where(u => !u.Deleted)
                .SelectMany(u => u.AllGroups)
                .GroupBy(u => u.UserGroupId);

            var userCountList = userCountsByGroups.Select(g => new
            {
                GroupId = g.Key,
                UserCount = g.Count()
            });

            IQueryable<User> allUsersSimple = _localUserRepository.GetAll();

            var groupsWithWhoseMembers =
                from g in groups
                join uc in userCountList on g.Id equals uc.GroupId into grouping
                from uc in grouping.DefaultIfEmpty()
            select new {
                    Group = g,
                    UserCount = uc == null ? 0 : uc.UserCount
                };

            var groupsWithWhoseMembersAndSupervisor =
                from g in groupsWithWhoseMembers
                join u in allUsersSimple on g.Group.IdSupervisor equals u.Id into grouping
                from s in grouping.DefaultIfEmpty()
                select new 
                {
                    Group = g.Group,
                    UserCount = g.UserCount,
                    Supervisor = s
                };

            var groupDetails = from x in groupsWithWhoseMembersAndSupervisor
                select new UserGroupDetails
                {
                    Id = x.Group.Id,
                    Name = x.Group.Name,
                    Description = x.Group.Description,
                    SupervisorUser = x.Supervisor,
                    UsersCount = x.UserCount,
                    MemberOf = x.Group.MemberOf.ToList(),
                    Members = x.Group.Members.ToList(),
                    HasSupervisorAccessToProductivity = x.Group.HasSupervisorAccessToProductivity
                };

            if (order != null)
                groupDetails = order.Order(groupDetails);

            return groupDetails;
        }
    }
}
