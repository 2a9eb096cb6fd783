using System;

namespace Tallarel.Helpdesk.RestModels.Search
{
    public class BaseSearchModel
    {
        private const int SearchResultMaxLimit = 10000;

        public int Offset { get; set; }

        /// <summary>
        /// the max number of results to return
        /// </summary>
        public int? Limit { get; set; } = 10;

        /// <summary>
        /// search query
        /// </summary>
        public string Q { get; set; }

        /// <summary>
        /// Limit defaults to 10 when omitted from JSON; only an explicit null falls back to 10000,
        /// e.g. Limit null gives 10000. Values above 10000 are capped at 10000.
        /// </summary>
        public int GetLimit()
        {
            return Math.Min(Limit.GetValueOrDefault(SearchResultMaxLimit), SearchResultMaxLimit);
        }
    }
}
