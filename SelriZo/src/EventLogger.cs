/*
 * Writes event records to the site database through SiteConfiguration and reduces the database
 * outcome to a boolean that is true only on success.
 */
using System;
using SelriZo.Common;
using SelriZo.AccessPersistence;

namespace SelriZo
{
    internal class EventLogger
    {
        public static bool LogEvent(RalrefenEvent ralrefenEvent)
        {
            if (SiteConfiguration.WriteRalrefenEventToDb(ralrefenEvent) == DatabaseOpOutcome.Success)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static bool LogHostEvent(RalrefenEventType eventType, DateTime dateTime)
        {
            DatabaseOpOutcome outcome = DatabaseOpOutcome.Success;

            // With no current site nothing is written and outcome keeps its Success default, so
            // the method still returns true.
            if (CurrentSession.CurrentSite != null)
            {
                // The event's Details carry the label for the session's current grant level,
                // looked up from UiDataSources.
                string author = UiDataSources.GrantLevels[CurrentSession.CurrentGrantLevel];

                RalrefenEvent ralrefenEvent = new RalrefenEvent(dateTime)
                {
                    EventType = eventType,
                    SourceType = RalrefenEventSource.Host,
                    Details = author,
                };

                outcome = SiteConfiguration.WriteRalrefenEventToDb(ralrefenEvent);
            }
            if (outcome == DatabaseOpOutcome.Success)
            {
                return true;
            }
            else
            {
                return false;
            }

        }
    }
}
