/*
 * Row model carrying a single date, read as the first value a query returns.
 */
using System;

namespace Tallarel.Helpdesk.DomainCore.RowModel
{
	public class LastCreationDate : IBaseRowModel
	{
		public DateTime CreationDate { get; set; }

		public GetRowModelType Type => GetRowModelType.LastCreationDate;
	}
}
