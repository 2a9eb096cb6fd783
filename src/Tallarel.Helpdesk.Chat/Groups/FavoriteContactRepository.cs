/*
 * Stores and queries favorite contacts through the chat context. Add and Delete only change the
 * tracked set and do not save. Get composes each filter as a Where clause and orders by Id, so
 * results are ordered even without filters.
 */
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.Core.Domain;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace Tallarel.Helpdesk.Chat.Groups
{
    public class FavoriteContactRepository : IFavoriteContactRepository
    {
        private readonly IChatContext _context;

        private readonly Expression<Func<FavoriteContact, Guid>> _defaultOrder = u => u.Id;

        public FavoriteContactRepository(IChatContext context)
        {
            _context = context;
        }

        public void Add(FavoriteContact favoriteUser)
        {
            Require.NotEmpty(favoriteUser, () => new ArgumentException<FavoriteContact>("Favorite contact is empty"));
            _context.FavoriteContacts.Add(favoriteUser);
        }

        public void Delete(Guid id)
        {
            var userGroup = _context.FavoriteContacts.Find(id);
            // An unknown id makes Find return null; the check then raises the not-found exception
            // built by the lambda instead of passing null to Remove.
            Require.NotEmpty(userGroup, () => new NotFoundException<FavoriteContact>());
            _context.FavoriteContacts.Remove(userGroup);
        }

        public IOrderedQueryable<FavoriteContact> Get(IEnumerable<IFilter<FavoriteContact>> filters = null)
        {
            IQueryable<FavoriteContact> result = _context.FavoriteContacts.AsQueryable();

            if (filters != null)
            {
                // Filters are combined with AND: with filters A and B the query becomes
                // set.Where(A).Where(B), and an empty sequence leaves the set unfiltered.
                result = filters.Aggregate(result,
                    (current, filter) => current.Where(filter.Filter));
            }

            return result.OrderBy(_defaultOrder);
        }
    }
}
