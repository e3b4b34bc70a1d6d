/*
 * Models one numbered time program of a TimeSchedule: the days it applies on, a count of used
 * sub-zones and a table of time ranges created with the period.
 */
using System.Collections.Generic;

namespace SelriZo.Common
{
    /// <summary>
    /// One time program: up to SUBZONES_NUMBER time ranges on the valid days.
    /// </summary>
    public class TimePeriod
    {
        public const int SUBZONES_NUMBER = 4;

        public TimePeriod(int id, TimeSchedule parent)
        {
            Id = id;
            Parent = parent;
            SubZones = new Dictionary<int, TimeRange>();
            // Each key from 1 to SUBZONES_NUMBER gets an empty range up front, so SubZones[1] to
            // SubZones[4] can be read without a missing-key check.
            for (int i = 1; i <= SUBZONES_NUMBER; i++)
            {
                SubZones.Add(i, new TimeRange());
            }
        }

        public int Id { get; private set; }

        public TimeSchedule Parent { get; private set; }

        public int UsedSubZones { get; set; }

        public PeriodValidity ValidDays { get; set; }

        public Dictionary<int, TimeRange> SubZones { get; private set; }
    }
}
