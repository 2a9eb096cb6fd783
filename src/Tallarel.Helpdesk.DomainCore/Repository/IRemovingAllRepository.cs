/*
 * Declares a parameterless DeleteAll operation with no return value.
 */
namespace Tallarel.Helpdesk.DomainCore.Repository
{
	public interface IRemovingAllRepository
	{
		void DeleteAll();
	}
}
