/*
 * Contract turning a report result JSON string into a presented string.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ReportPresenters.ResultsPresenters
{
	public interface IReportResultPresenter
	{
		string Present(string resultJson);
	}
}
