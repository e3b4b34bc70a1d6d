/*
 * Builds a controller's nine time programs at once; each TimePeriod gets its number and a back
 * reference to this schedule, so a period reaches its controller through Parent.Parent.
 */
using System.Collections.Generic;

namespace SelriZo.Common
{
    /// <summary>
    /// A controller's time programs, numbered 1 to 9.
    /// </summary>
    public class TimeSchedule
    {
        public const int PERIODS_NUMBER = 9;

        public TimeSchedule(Controller parent)
        {
            Parent = parent;
            TimePeriods = new Dictionary<int, TimePeriod>();
            for (int id = 1; id <= PERIODS_NUMBER; id++)
            {
                TimePeriods.Add(id, new TimePeriod(id, this));
            }
        }

        public Controller Parent { get; private set; }

        public Dictionary<int, TimePeriod> TimePeriods { get; private set; }
    }
}
