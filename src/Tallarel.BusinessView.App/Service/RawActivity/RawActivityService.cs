/*
 * Reports how many raw application and website activity rows are stored and the lowest and highest
 * Id among them. Each method builds one grouped query, so the count, minimum and maximum come back
 * in a single database round trip. An empty table yields a status whose total is zero.
 */
using Tallarel.BusinessView.Domain.Interface.RawActivity;
using Tallarel.BusinessView.Domain.Model.RawActivity;
using System.Linq;

namespace Tallarel.BusinessView.App.Service.RawActivity
{
    public class RawActivityService : IRawActivityService
    {
        private readonly IRawActivityContext _rawActivityContext;
        public RawActivityService(IRawActivityContext rawActivityContext)
        {
            _rawActivityContext = rawActivityContext;
        }

        public ProcessingStatus GetApplicationProcessingStatus()
        {
            // GroupBy on a constant puts every row into one group, so Count, Min and Max cover the
            // whole table; for example, Ids 5, 6 and 9 give a total of 3, MinId 5 and MaxId 9.
            var record = _rawActivityContext
                .RawApplicationActivity
                .GroupBy(x => 1)
                .Select(grp => new ProcessingStatus
                {
                    TotalRecordsUnprocessed = grp.Count(),
                    MinId = grp.Min(activity => activity.Id),
                    MaxId = grp.Max(activity => activity.Id)
                })
                .FirstOrDefault();

            // With no rows there is no group, FirstOrDefault returns null, and a fresh status is
            // returned; MinId and MaxId keep whatever defaults ProcessingStatus gives them.
            if(record == null)
            {
                record = new ProcessingStatus();
                record.TotalRecordsUnprocessed = 0;
            }

            return record;
        }

        public ProcessingStatus GetWebsiteProcessingStatus()
        {
            // Same single-group query as the application status, run against the website activity
            // set.
            var record = _rawActivityContext
                .RawWebsiteActivities
                .GroupBy(x => 1)
                .Select(grp => new ProcessingStatus
                {
                    TotalRecordsUnprocessed = grp.Count(),
                    MinId = grp.Min(activity => activity.Id),
                    MaxId = grp.Max(activity => activity.Id)
                })
                .FirstOrDefault();

            if (record == null)
            {
                record = new ProcessingStatus();
                record.TotalRecordsUnprocessed = 0;
            }

            return record;
        }
    }
}
