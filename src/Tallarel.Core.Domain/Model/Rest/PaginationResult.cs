/*
 * Holds one page of a collection with its Offset, its Limit and the Total count before paging. A
 * page can be built synchronously from a query or an ordered sequence, asynchronously through
 * CreateAsync on an Entity Framework query, or from an already cut page and a known total. Cast
 * maps the items to another type and keeps the paging figures.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using System.Data.Entity;

namespace Tallarel.Core.Domain.Model.Rest {
    public class PaginationResult<TElement> {
        public PaginationResult() { }
        /// <summary>
        /// The full query is counted first and then cut with Skip and Take, so two queries run. For
        /// example, 25 items with offset 20 and limit 10 give Total 25 and five Items; a null limit
        /// returns everything after the offset.
        /// </summary>
        public PaginationResult(IQueryable<TElement> allItems, int offset, int? limit) {
            Offset = offset;
            Limit = limit;
            Total = allItems.Count();
            // A zero limit returns an empty page but still reports Total, so no rows are fetched.
            if (limit.HasValue && limit.Value == 0) {
                Items = Enumerable.Empty<TElement>();
                return;
            }
            // Skip runs before Take, so the limit counts only items after the offset.
            allItems = allItems.Skip(offset);
            if (limit.HasValue) {
                allItems = allItems.Take(limit.Value);
            }
            Items = allItems.ToList();
        }
        /// <summary>
        /// Wraps an in-memory ordered sequence as a queryable, so the same counting and paging code
        /// runs in memory.
        /// </summary>
        public PaginationResult(IOrderedEnumerable<TElement> allItems, int offset, int? limit) 
            : this(allItems.AsQueryable(), offset, limit) { }
        /// <summary>
        /// Stores an already paged list and a total computed elsewhere exactly as given, except
        /// that a null list becomes empty.
        /// </summary>
        public PaginationResult(IEnumerable<TElement> itemsOnPage, int offset, int? limit,long total) {
            Items = itemsOnPage ?? Enumerable.Empty<TElement>();
            Offset = offset;
            Limit = limit;
            Total = total;
        }
        /// <summary>
        /// Constructors can not be async. 
        /// That is why this factory method exists. 
        /// Use it in this format: 
        /// var value = await PaginationResult.CreateAsync ...
        /// </summary>
        /// <param name="allItems">Queryable access to objects.</param>
        /// <param name="offset">Offset from the beginning of the query result</param>
        /// <param name="limit">Limit the amount of result items</param>
        /// <typeparam name="TElement">Result element to create pagination</typeparam>
        /// <returns>PaginationResult configured as the REST pagination</returns>
        public static async Task<PaginationResult<TElement>> CreateAsync(
                IQueryable<TElement> allItems, int offset, int? limit
            ) {
            // Follows the same steps as the IQueryable constructor but uses CountAsync and
            // ToListAsync. These need an Entity Framework-backed source; an in-memory IQueryable
            // makes them throw.
            var result = new PaginationResult<TElement> {
                Offset = offset,
                Limit = limit,
                Total = await allItems.CountAsync()
            };
            if (limit.HasValue && limit.Value == 0) {
                result.Items = Enumerable.Empty<TElement>();
                return result;
            }
            allItems = allItems.Skip(offset);
            if (limit.HasValue) {
                allItems = allItems.Take(limit.Value);
            }
            result.Items = await allItems.ToListAsync();
            return result;
        }

        [Required]
        public IEnumerable<TElement> Items { get; set; }

        [Required]
        public int? Limit { get; set; }

        [Required]
        public int Offset { get; set; }

        [Required]
        public long Total { get; set; }

        /// <summary>
        /// Maps the items into an array at once and copies Offset, Limit and Total unchanged; Items
        /// must not be null.
        /// </summary>
        public PaginationResult<TOut> Cast<TOut>(System.Func<TElement, TOut> castItem) {
            return new PaginationResult<TOut>(
                Items.Select(castItem).ToArray(),
                Offset,
                Limit,
                Total
            );
        }
        /// <summary>
        /// Awaits castItem for one item at a time, so output order matches input and no mapping
        /// runs in parallel.
        /// </summary>
        public async Task<PaginationResult<TOut>> Cast<TOut>(System.Func<TElement, Task<TOut>> castItem) {
            // Items is enumerated twice, by Count() and by the loop, so it must yield the same
            // items both times.
            var outItems = new TOut[Items.Count()];
            var idx = 0;
            foreach (var item in Items) {
                outItems[idx++] = await castItem(item);
            }
            return new PaginationResult<TOut>(
                outItems,
                Offset,
                Limit,
                Total
            );
        }
    }
}
