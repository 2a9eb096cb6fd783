/*
 * Row model carrying a single row count, produced by the count query path.
 */
namespace Tallarel.Helpdesk.DomainCore.RowModel
{
	public class CountRowModel : IBaseRowModel
	{
		public int ModelRows { get; set; }

		public GetRowModelType Type => GetRowModelType.CountRow;
	}
}
