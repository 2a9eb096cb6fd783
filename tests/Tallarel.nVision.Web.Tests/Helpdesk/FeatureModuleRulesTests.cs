/*
 * Runs three independent rule checks on in-memory data: fixed-asset visibility per role,
 * private-message queries and report checksums. The specifications expose filters that are chained
 * as Where clauses over an IQueryable, the way a database query would be built, so their results
 * can be checked without a database. The asset test also compares the specification with the
 * per-asset access check on the user, so both paths must agree. The checksum test checks that the
 * order of ids and unknown fields don't change the checksum, while changed contents do.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain.Model.Courier.Settings.License;
using Tallarel.Core.Domain.Model.Users;
using Tallarel.Helpdesk.Chat.Filters;
using Tallarel.Helpdesk.DevicesAndDepartments.Extensions;
using Tallarel.Helpdesk.DevicesAndDepartments.FixedAssets;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Chat.PrivateMessages;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.FixedAssets;
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.Reports;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// Rules of the smaller Helpdesk feature modules: who sees which fixed asset, which private
    /// messages a chat query returns, and which report requests share one stored report.
    /// </summary>
    public class FeatureModuleRulesTests
    {
        /// <summary>
        /// Fixed assets are read from nVision with their owner and responsible user set.
        /// </summary>
        private class StoredAsset : FixedAsset
        {
            /// <summary>
            /// The base constructor takes only the id, so the responsible user and owner department
            /// are set after it.
            /// </summary>
            public StoredAsset(int id, int? responsibleUserId, int? ownerDepartmentId) : base(id)
            {
                ResponsibleUserId = responsibleUserId;
                OwnerDepartmentId = ownerDepartmentId;
            }
        }

        /// <summary>
        /// Every user gets Id 7, so asset 1 (responsible user 7) is always that user's own; each
        /// department number becomes one access entry.
        /// </summary>
        private static User User(UserRoleNv role, NVisionModules modules, params int[] departments) => new User
        {
            Id = 7,
            UserRoleNv = role,
            Modules = modules,
            HasAccessToDepartments = departments.Select(d => new UserDepartmentAccess { DepartmentId = d }).ToList(),
        };

        [Fact]
        public void FixedAssets_SpecificationAndAccessCheck_AgreeForEveryRole()
        {
            // Asset 1 belongs to user 7 and has no department, asset 2 sits in department 10, and
            // asset 3 in department 20, which no user can access.
            var assets = new FixedAsset[] { new StoredAsset(1, 7, null), new StoredAsset(2, 3, 10), new StoredAsset(3, 3, 20) };
            var users = new[]
            {
                User(UserRoleNv.User, NVisionModules.Helpdesk, 10),
                User(UserRoleNv.Operator, NVisionModules.Helpdesk, 10),
                User(UserRoleNv.Operator, NVisionModules.Inventory, 10),
                User(UserRoleNv.Admin, NVisionModules.None),
            };
            // Per user: a Helpdesk User sees only asset 1, and a Helpdesk Operator in department
            // 10 also sees asset 2. An Operator with only Inventory still sees just asset 1, and
            // an Admin with no modules or departments sees all three.
            var expected = new[] { new[] { 1 }, new[] { 1, 2 }, new[] { 1 }, new[] { 1, 2, 3 } };

            for (var i = 0; i < users.Length; i++)
            {
                // Aggregate applies each filter as one more Where, so an asset must pass every
                // filter.
                var visible = new FixedAssetSpecification(users[i]).AsEnumerableFilters()
                    .Aggregate(assets.AsQueryable(), (q, f) => q.Where(f.Filter)).Select(a => a.Id).ToArray();
                Assert.Equal(expected[i], visible);
                // The same expectation through HasAccessToAsset keeps the query filter and the
                // in-memory check from drifting apart.
                Assert.Equal(expected[i], assets.Where(users[i].HasAccessToAsset).Select(a => a.Id).ToArray());
            }
        }

        [Fact]
        public void PrivateMessages_AreFilteredBySenderAndReadState_WithoutFileTransfersUnlessAsked()
        {
            var anna = new User { Id = 1 };
            var bob = new User { Id = 2 };
            // The trailing true marks this message as read; unread and reply, built without it,
            // count as unread in the first query.
            var read = new ConversationMessage(anna, bob, "hi", null, true);
            var unread = new ConversationMessage(anna, bob, "are you there?", null);
            var reply = new ConversationMessage(bob, anna, "yes", null);
            var file = new FileTransferMessage(anna, bob, Guid.NewGuid(), "a.txt", 3);
            var messages = new PrivateMessage[] { read, unread, reply, file }.AsQueryable();

            // Chains the specification's filters over the shared queryable, as in the asset test.
            PrivateMessage[] Query(PrivateMessageSpecification specification) =>
                specification.AsEnumerableFilters().Aggregate(messages, (q, f) => q.Where(f.Filter)).ToArray();

            // Only unread passes: read fails IsRead = false, reply comes from bob, and the file
            // transfer is left out by default.
            Assert.Equal(new[] { unread }, Query(new PrivateMessageSpecification { Senders = new[] { 1 }, IsRead = false }));
            // Both of anna's text messages go to bob, the reply goes to anna, and the file
            // transfer is excluded without the flag.
            Assert.Equal(new PrivateMessage[] { read, unread }, Query(new PrivateMessageSpecification { Receivers = new[] { 2 } }));
            // With IncludeFileTransferMessage set, the file transfer joins the result in source
            // order.
            Assert.Equal(new PrivateMessage[] { read, unread, file }, Query(new PrivateMessageSpecification { Receivers = new[] { 2 }, IncludeFileTransferMessage = true }));
        }

        [Fact]
        public void ReportRequests_OfEveryType_GetOneChecksum_WhateverTheOrderOfTheirIds()
        {
            var provider = new ReportCheckSumProvider(new JsonObjectSerializer());
            // The reordered request differs only in the order of ids within each list and in an
            // extra "Ignored" field.
            const string request = "{\"AssigneeIds\":[3,1,2],\"PriorityIds\":[],\"CategoryIds\":[],\"DepartmentIds\":[5,4],\"UserIds\":[9,8]}";
            const string reordered = "{\"AssigneeIds\":[1,2,3],\"PriorityIds\":[],\"CategoryIds\":[],\"DepartmentIds\":[4,5],\"UserIds\":[8,9],\"Ignored\":1}";

            // Loops over every ReportType value, so types added to the enum are checked too.
            foreach (ReportType type in Enum.GetValues(typeof(ReportType)))
            {
                var checksum = provider.CalculateCheckSum(type, request);
                Assert.Equal(128, checksum.Length);
                Assert.Equal(checksum, provider.CalculateCheckSum(type, reordered));
            }

            // Dropping id 4 changes the checksum, so sorting the lists does not mean ignoring
            // their contents.
            Assert.NotEqual(provider.CalculateCheckSum(ReportType.ClosedTicketsDays, request),
                provider.CalculateCheckSum(ReportType.ClosedTicketsDays, request.Replace("[5,4]", "[5]")));
        }
    }
}
