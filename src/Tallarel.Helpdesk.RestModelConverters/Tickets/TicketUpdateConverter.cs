/*
 * Holds the dependencies for turning a TicketUpdate REST model into a TicketUpdater, plus helpers
 * that resolve the ticket being updated and validate the fixed assets related to it. GetTicket
 * accepts either a tracking Guid or a numeric id as the identifier string. GetAssets uses that
 * ticket to tell requested assets already linked from new ones, and applies the access check only
 * to the new ones.
 */
using System;
using System.Linq;

using Tallarel.Core.Domain;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.CustomFieldForm.Repository;
using Tallarel.Helpdesk.DevicesAndDepartments.Extensions;
using Tallarel.Helpdesk.DevicesAndDepartments.FixedAssets;
using Tallarel.Helpdesk.DevicesAndDepartments.FixedAssets.Filters;
using Tallarel.Helpdesk.DomainCore.Secure;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;
using Tallarel.Helpdesk.DomainModel.CustomFieldForms.EmbeddableFields;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.Extensions;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.FixedAssets;
using Tallarel.Helpdesk.DomainModel.Helpers;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.Files;
using Tallarel.Helpdesk.Priorities;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.RestModels.Update;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.RestModelConverters.Tickets
{
    /// <summary>
    /// Represents converter from <see cref="TicketUpdate"/> to <see cref="TicketUpdater"/>
    /// </summary>
    internal partial class TicketUpdateConverter :
        IRestModelConverter<TicketUpdate, TicketUpdater>
    {
        /// <summary>
        ///<see cref="ICategoryRepository"/>
        /// </summary>
        private readonly ICategoryRepository _categoryRepository;

        /// <summary>
        ///<see cref="IRestModelConverter{NewTicketComment,TicketCommentAddedEvent}"/>
        /// </summary>
        private readonly IRestModelConverter<NewTicketComment, TicketCommentAddedEvent> _commentModelConverter;

        /// <summary>
        ///<see cref="IPriorityRepository"/>
        /// </summary>
        private readonly IPriorityRepository _priorityRepository;

        /// <summary>
        ///<see cref="IUserService"/>
        /// </summary>
        private readonly IUserService _userService;

        private readonly ITicketRepository _ticketRepository;
        private readonly ICustomFieldRepository _customFieldRepository;
        private readonly IFixedAssetRepository _fixedAssetRepository;
        private readonly IOriginContext _originContext;
        private readonly IFileRepository _fileRepository;

        private readonly IWithFormattingSanitizer _sanitizer;
        /// <summary>
        /// <see cref="TicketUpdateConverter"/>
        /// </summary>
        public TicketUpdateConverter(
            ICategoryRepository categoryRepository,
            IPriorityRepository priorityRepository,
            IRestModelConverter<NewTicketComment, TicketCommentAddedEvent> commentModelConverter,
            IUserService userService,
            ITicketRepository ticketRepository,
            ICustomFieldRepository customFieldRepository,
            IFixedAssetRepository fixedAssetRepository,
            IOriginContext originContext,
            IFileRepository fileRepository,
            IWithFormattingSanitizer sanitizer)
        {
            _categoryRepository = categoryRepository;
            _priorityRepository = priorityRepository;
            _userService = userService;
            _commentModelConverter = commentModelConverter;
            _ticketRepository = ticketRepository;
            _customFieldRepository = customFieldRepository;
            _fixedAssetRepository = fixedAssetRepository;
            _originContext = originContext;
            _fileRepository = fileRepository;
            _sanitizer = sanitizer;
        }

        /// <summary>
        /// Guid parsing is tried first. So "42" fails as a Guid and loads ticket 42 by integer id,
        /// a Guid string loads by tracking mark, and anything else throws
        /// ArgumentException&lt;Ticket&gt;.
        /// </summary>
        private Ticket GetTicket(string identifier)
        {
            if (Guid.TryParse(identifier, out var trackingMark))
                return _ticketRepository.Get(trackingMark);

            if (Int32.TryParse(identifier, out var ticketId))
                return _ticketRepository.Get(ticketId);

            throw new ArgumentException<Ticket>("cannot convert id", ExceptionType.Undefined);
        }

        private FixedAsset[] GetAssets(int[] fixedAssetIds, string identifier)
        {
            // Distinct ids go to the query, but the count is checked against the raw array. So [4,
            // 4] finds one asset, compares 1 with 2 and throws, as does any id that does not
            // exist. A null array throws inside Distinct.
            var filters = new[] { new IdAssetsFilter(fixedAssetIds.Distinct().ToArray()) };
            var relatedAssets = _fixedAssetRepository.Get(filters).ToArray();
            if (relatedAssets.Length != fixedAssetIds.Length)
                throw new ArgumentException("Some assets were not found");

            // The ticket is loaded from the identifier so that assets it already links can be
            // recognised.
            var ticketAssets = GetTicket(identifier).TicketAssets.ToArray();

            // Reads the user through Origin.User, while NewTicketConverter calls CurrentUser().
            var user = _originContext.Origin.User;
            foreach (var asset in relatedAssets)
            {
                // Assets already linked to the ticket skip the access check. Only new ones must
                // pass HasAccessToAsset, and one failing asset rejects the whole set.
                var assetAlreadyAdded = ticketAssets.Any(ta => ta.FixedAssetId == asset.Id );
                if (!assetAlreadyAdded && !user.HasAccessToAsset(asset))
                    throw new ArgumentException("User does not have access to asset");
            }

            return relatedAssets;
        }
    }
}
