/*
 * Selects which row model and query path GetRowsFromQuery uses.
 */
namespace Tallarel.Helpdesk.DomainCore.RowModel
{
	public enum GetRowModelType
	{
		CountRow,
		LastCreationDate
	}
}
