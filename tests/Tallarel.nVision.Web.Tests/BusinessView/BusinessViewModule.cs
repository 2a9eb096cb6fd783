/*
 * Builds the business view repositories and services by hand over one context opened from the test
 * database, seeds one group holding the given users, and offers helpers that add categories,
 * applications and a day's usage. Every service shares that context, event bus, origin and cache,
 * so what one service tracks or saves is seen by the others. Each helper saves at once, so the
 * returned entity carries its stored key. Dispose releases the cache and the context; the database
 * is left to its fixture.
 */
using System;
using System.Collections.Generic;
using Tallarel.BusinessView.ActivityExceptions;
using Tallarel.BusinessView.App.Service.EventBus;
using Tallarel.BusinessView.App.Service.Users;
using Tallarel.BusinessView.App.Service.Users.Group;
using Tallarel.BusinessView.Applications;
using Tallarel.BusinessView.Categories;
using Tallarel.BusinessView.DataContext;
using Tallarel.BusinessView.Domain;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.BusinessView.DomainModel.Categories;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.BusinessView.PrivateActivities;
using Tallarel.BusinessView.Productivity;
using Tallarel.BusinessView.Websites;
using Tallarel.Core.App.Service.EventBus;
using Tallarel.Core.App.Service.Utils;
using Tallarel.Core.Domain.Model.Users.BusinessView;
using Application = Tallarel.BusinessView.DomainModel.Applications.Application;

namespace Tallarel.nVision.Web.Tests.BusinessView
{
    /// <summary>
    /// The business view classes over one context, as the module's container wires them for a
    /// request made by the first of the users, who are members of one group.
    /// </summary>
    public sealed class BusinessViewModule : IDisposable
    {
        public BusinessViewModule(BusinessViewDatabase database, int groupId, int[] userIds)
        {
            // This one context is handed to every repository below and disposed with the module.
            Context = database.Open();
            // The origin takes the first user id, so userIds must hold at least one id; an empty
            // array throws IndexOutOfRangeException here.
            Origin = new OriginContext { Origin = new Origin(OriginType.User) { User = new UserOrigin { Id = userIds[0] } } };
            EventBus = new EventBusImpl(Context, new DomainEventSerializer());
            Cache = new MemoryTimeCacheService();
            Users = new LocalUserRepository(Context, EventBus, Origin);
            Applications = new ApplicationRepository(Context, new CategoryRepository(Context, EventBus, Origin), EventBus, Origin);
            Websites = new WebsiteRepository(Context);
            // The same exceptions repository feeds both the exception service and the productivity
            // core, so both read one set of exceptions.
            var exceptionsRepository = new ActivityExceptionsRepository(Context);
            Exceptions = new ActivityExceptionsService(exceptionsRepository, Applications, Websites, Users,
                new LocalUserGroupRepository(Context, EventBus), Cache);
            Core = new ProductivityServiceCore(new UserDailyApplicationActivityRepository(Context, null),
                new UserDailyWebsiteActivityRepository(Context, null), exceptionsRepository, Users,
                new PrivateActivityUnitsRepository(Context, null, null), Cache);
            // The group service gets its own LocalUserGroupRepository, still over the shared
            // context and event bus.
            GroupProductivity = new UserGroupProductivityService(
                new GroupsService(Users, new LocalUserGroupRepository(Context, EventBus)), Core, Exceptions);

            // The group and its users are stored by the one SaveChanges below; each user's
            // AllGroups entry ties it to groupId.
            Context.UserGroups.Add(new UserGroup { Id = groupId, Name = "group " + groupId });
            foreach (var userId in userIds)
            {
                Context.Users.Add(new User
                {
                    Id = userId, UserName = "user" + userId, FullName = "User " + userId, Enabled = true, Activated = true,
                    HasAccessToSmartTime = true, UserRoleBv = UserRoleSt.EndUser,
                    AllGroups = new List<SimpleUserUserGroup> { new SimpleUserUserGroup { UserId = userId, UserGroupId = groupId } }
                });
            }

            Context.SaveChanges();
        }

        public RdbmsDataContext Context { get; }
        public OriginContext Origin { get; }
        public EventBusImpl EventBus { get; }
        public MemoryTimeCacheService Cache { get; }
        public LocalUserRepository Users { get; }
        public ApplicationRepository Applications { get; }
        public WebsiteRepository Websites { get; }
        public ActivityExceptionsService Exceptions { get; }
        public ProductivityServiceCore Core { get; }
        public UserGroupProductivityService GroupProductivity { get; }

        public Category Category(string name)
        {
            // The key is a new Guid, so two calls with the same name give two categories.
            var category = new Category { Id = Guid.NewGuid(), Name = name };
            Context.Categories.Add(category);
            Context.SaveChanges();
            return category;
        }

        public Application Application(string name, ProductivityLevel productivity, Category category)
        {
            // No Id is set; callers such as the exception test read the key from the returned
            // object after the save. A null category leaves CategoryId null.
            var application = new Application
            {
                FriendlyName = name, OriginalFileName = name + ".exe", ProductName = name, Company = "tallarel",
                Productivity = productivity, CategoryId = category?.Id, FirstActivityDetectionDate = DateTime.UtcNow
            };
            Context.Applications.Add(application);
            Context.SaveChanges();
            return application;
        }

        /// <summary>A day's usage of the application, as the daily compacting stores it.</summary>
        public void Use(DateTime day, int userId, Application application, int seconds)
        {
            // One row stands for a user's use of an application on the day given as StartOfUnit;
            // first activity is put at 08:00 and last at 08:00 plus the seconds, so 3600 seconds
            // gives 08:00 to 09:00.
            Context.UserDailyApplicationActivity.Add(new UserDailyApplicationActivity
            {
                UserId = userId, Application = application, StartOfUnit = day, Duration = seconds,
                FirstActivity = day.AddHours(8), LastActivity = day.AddHours(8).AddSeconds(seconds)
            });
            Context.SaveChanges();
        }

        public void Dispose()
        {
            // The cache goes first, then the context; the database itself is dropped by
            // BusinessViewDatabase when the test class is done.
            Cache.Dispose();
            Context.Dispose();
        }
    }
}
