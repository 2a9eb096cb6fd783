/*
 * Search parameters: Q and Filter strings, an offset that starts at 0 and a limit that defaults to
 * 10.
 */
namespace Tallarel.Helpdesk.RestModels.Search
{
	public class SearchModel
	{
		public string Q { get; set; }
		public string Filter { get; set; }
		public int Offset { get; set; }
		public int? Limit { get; set; }

		public SearchModel()
		{
			Offset = 0;
			Limit = 10;
		}

		public int GetLimit()
		{
			// A null Limit means no cap, so 10 comes back as 10 but null comes back as
			// int.MaxValue.
			return Limit ?? int.MaxValue;
		}
	}
}
