/*
 * Reads and adds productivity suggestions through the injected context's DbSet. Add checks the
 * entity and its Requester before staging it. The single-key Get looks up one row and uses Require
 * with NotFoundException when none matches. The query overloads start from the whole set and chain
 * each filter with Where, so all filters must hold. They return an IQueryable that runs only when
 * enumerated, and the first overload also applies the given order.
 */
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.ProductivitySuggestions;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.BusinessView.ProductivitySuggestions
{
    public class ProductivitySuggestionRepository : IProductivitySuggestionRepository
    {
        private readonly IProductivitySuggestionContext _productivitySuggestionContext;

        public ProductivitySuggestionRepository(IProductivitySuggestionContext productivitySuggestionContext)
        {
            _productivitySuggestionContext = productivitySuggestionContext;
        }

        /// <summary>
        /// Add only stages the entity in the DbSet; Entity Framework writes it when the context
        /// saves changes, and this class makes no such call.
        /// </summary>
        public void Add(ProductivitySuggestion newEntity)
        {
            Require.IsTrue(newEntity != null,
                () => new ArgumentException<ProductivitySuggestion>("Can't add empty object!"));

            // A Requester is required, which the requester filter and requester order both read.
            Require.IsTrue(newEntity.Requester != null,
                () => new ArgumentException<ProductivitySuggestion>("Requester is required!"));

            _productivitySuggestionContext.ProductivitySuggestions.Add(newEntity);
        }

        public ProductivitySuggestion Get(Guid pkey)
        {
            // SingleOrDefault returns null when no row matches and throws if more than one row
            // shares the key.
            var productivitySuggestion = _productivitySuggestionContext.ProductivitySuggestions.SingleOrDefault(s => s.Id == pkey);
            Require.IsTrue(productivitySuggestion != null,
                () => new NotFoundException<ProductivitySuggestion>());

            return productivitySuggestion;
        }

        public IOrderedQueryable<ProductivitySuggestion> Get(IEnumerable<IFilter<ProductivitySuggestion>> filters,
            IOrder<ProductivitySuggestion> ordering)
        {
            IQueryable<ProductivitySuggestion> productivitySuggestions = _productivitySuggestionContext.ProductivitySuggestions
                .AsQueryable();

            if (filters != null)
            {
                // Aggregate starts from the full set and wraps one Where per filter, so the
                // filters combine with AND. A null filter list leaves the set unfiltered.
                productivitySuggestions = filters.Aggregate(productivitySuggestions, (current, filter) => current.Where(filter.Filter));
            }

            // The ordering is used without a null check, so callers must pass one, such as the
            // result of AsOrder.
            return ordering.Order(productivitySuggestions);
        }

        public IQueryable<ProductivitySuggestion> Get(System.Collections.Generic.IEnumerable<System.Linq.Expressions.Expression<System.Func<ProductivitySuggestion, bool>>> filters)
        {
            IQueryable<ProductivitySuggestion> productivitySuggestions = _productivitySuggestionContext.ProductivitySuggestions
                .AsQueryable();

            if (filters != null)
            {
                // Chains the raw expressions with AND in the same way, with no ordering applied.
                productivitySuggestions = filters.Aggregate(productivitySuggestions, (current, filter) => current.Where(filter));
            }

            return productivitySuggestions;
        }


        public IQueryable<ProductivitySuggestion> GetAll()
        {
            // Returns the DbSet itself as an unfiltered, unordered query.
            return _productivitySuggestionContext.ProductivitySuggestions;
        }
    }
}
