/*
 * Common row model contract exposing which GetRowModelType produced it.
 */
namespace Tallarel.Helpdesk.DomainCore.RowModel
{
	public interface IBaseRowModel
	{
		GetRowModelType Type { get; }
	}
}
