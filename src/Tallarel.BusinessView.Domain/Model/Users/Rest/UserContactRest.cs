using System.ComponentModel.DataAnnotations;
using System.Linq;
using Tallarel.BusinessView.DomainModel.DTO.Users;
using Tallarel.BusinessView.Domain.Model.Users;
using Tallarel.Core.Domain.Model.Users;
using Tallarel.Core.Domain.Model.Users.BusinessView;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.nVision.Web.DomainCore.CoreModels;
using Tallarel.BusinessView.DomainModel.Users;

namespace Tallarel.BusinessView.Domain.Model.Users.Rest
{
    public class UserContactRest : SimpleUser
    {
        [Required] public string Email { get; set; }
        [Required] public string[] Emails { get; set; }
        [Required] public string JobTitle { get; set; }
        public string MobilePhone { get; set; }
        public string PhoneNumber { get; set; }
        [Required] public bool IsChatAvailable { get; set; }
        [Required] public bool Activated { get; set; }
        [Required] public bool Enabled { get; set; }
    }


    public static class UserContactRestExtensions
    {
        /// <summary>
        /// Contact card for the logged-in user. isChatAvailable acts as an outer switch that can
        /// only turn chat off, never on.
        /// </summary>
        public static UserContactRest ToContactRest(this UserWithSupervisorDetails presentable,
            User loggedInUser, bool isChatAvailable)
        {
            if (presentable == null)
                return null;

            return new UserContactRest
            {
                Id = presentable.Id,
                FullName = presentable.FullName,
                Email = presentable.Email,
                Emails = presentable.ListAdditionalEmails().ToArray(),
                UserName = presentable.UserName,
                JobTitle = presentable.JobTitle,
                PhoneNumber = presentable.PhoneNumber,
                MobilePhone = presentable.MobilePhone,
                ThumbnailPhotoHash = presentable.ThumbnailPhotoHash,
                IsChatAvailable =  isChatAvailable && presentable.IsChatAvailable(loggedInUser),
                Enabled = presentable.Enabled,
                Activated = presentable.Activated
            };
        }
        
        /// <summary>
        /// Chat is possible when neither side is Denied and the two sides have a common role:
        /// both Full, or one side OnlySupport while the other is a helpdesk Admin or
        /// Agent.
        /// </summary>
        private static bool IsChatAvailable(
            this UserWithSupervisorDetails presentable, User loggedInUser)
        {
            // A Denied setting on either side always blocks chat, whatever the roles.
            if (loggedInUser.ChatPermission == ChatPermission.Denied)
                return false;
            if (presentable.ChatPermission == ChatPermission.Denied)
                return false;
            bool haveCommonRole = loggedInUser.ChatPermission == ChatPermission.Full &&
                                  presentable.ChatPermission == ChatPermission.Full;
            // An OnlySupport user may chat only with helpdesk staff. Example: OnlySupport talking to
            // an Agent with Full is allowed; OnlySupport talking to a non-staff Full user is
            // not.
            if (!haveCommonRole && loggedInUser.ChatPermission == ChatPermission.OnlySupport)
                haveCommonRole = presentable.UserRoleHd == UserRoleHd.Admin ||
                                 presentable.UserRoleHd == UserRoleHd.Agent;
            // Same rule checked from the other side, so the result does not depend on which user
            // is logged in.
            if (!haveCommonRole && presentable.ChatPermission == ChatPermission.OnlySupport)
                haveCommonRole = loggedInUser.UserRoleHd == UserRoleHd.Admin ||
                                 loggedInUser.UserRoleHd == UserRoleHd.Agent;
            return haveCommonRole;
        }
    }
}
