/*
 * Holds one page of a sequence with its offset, optional limit and full item count, and can
 * project that page to another element type.
 */
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.Helpdesk.Pagination
{
	public class PaginationResult<TElement>
	{
		public int Offset { get; set; }
		public int? Limit { get; set; }

		public IEnumerable<TElement> Items { get; set; }
		public int Total { get; set; }


		public PaginationResult(IQueryable<TElement> allItems, int offset, int? limit)
		{
			Offset = offset;
			Limit = limit;

			// Counted before paging: 45 items, offset 40, limit 10 give Total 45 and five items.
			Total = allItems.Count();

			// Zero yields an empty page without querying it; null takes everything after the
			// offset.
			if (limit != null && limit == 0) 
			{
				Items = Enumerable.Empty<TElement>();
			}
			else
			{
				allItems = allItems.Skip(offset);

				if (limit != null)
				{
					allItems = allItems.Take(limit.Value);
				}

				Items = allItems.ToList();
			}
		}


		public PaginationResult(IOrderedEnumerable<TElement> allItems, int offset, int? limit)
			: this(allItems.AsQueryable(), offset, limit)
		{}

		private PaginationResult(IEnumerable<TElement> itemsOnPage, int offset, int? limit, int total)
		{
			Items = itemsOnPage;
			Offset = offset;
			Limit = limit;
			Total = total;
		}


		/// <summary>
		/// Projects eagerly; paging numbers carry over unchanged.
		/// </summary>
		public PaginationResult<TOut> Cast<TOut>(System.Func<TElement, TOut> castItem)
		{
			var result = new PaginationResult<TOut>(
				Items.Select(castItem).ToArray(),
				Offset,
				Limit,
				Total);
			return result;
		}
	}
}
