using System;

namespace SelriZo.Common
{
    /// <summary>
    /// A time of day range; only hours and minutes are stored.
    /// </summary>
    public class TimeRange
    {
        public TimeSpan StartTime { get; set; }

        public TimeSpan EndTime { get; set; }
    }
}
