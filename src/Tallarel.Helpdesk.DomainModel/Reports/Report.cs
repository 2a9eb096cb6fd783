using System;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainModel.Reports
{
    public class Report: IEntity<string>
    {
        public Report(string checkSum, ReportType reportType, string parameters)
        {
            CheckSum = checkSum;
            CreationDate = DateTime.UtcNow;
            ReportStatus = ReportStatus.ToDo;
            ReportType = reportType;
            RequestJson = parameters;
        }
        protected Report()
        {
        }
        public string CheckSum { get; private set; }
        public DateTime CreationDate { get; private set; }
        public DateTime? FinishDate { get; internal set; }
        /// <summary>
        /// CheckSum doubles as the entity Id, reachable only through IEntity&lt;string&gt;.
        /// </summary>
        string IEntity<string>.Id => CheckSum;
        public ReportStatus ReportStatus { get; set; }
        public ReportType ReportType { get; private set; }
        public string RequestJson { get; private set; }
        public string ResultJson { get; set; }
    }
}
