using System;

namespace Tallarel.nVision.Web.DateAndTime
{
    /// <summary>
    /// The clock the services read, injected so that one place decides what "now" is.
    /// </summary>
    public interface IDateTimeProvider
    {
        DateTime UtcNow();
    }

    public class DateTimeProvider : IDateTimeProvider
    {
        public DateTime UtcNow()
        {
            return DateTime.UtcNow;
        }
    }
}
