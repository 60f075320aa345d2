// A plain stand-in for DDay.iCal: it reads each VEVENT's SUMMARY and DTSTART (a DATE, or a DATE-TIME, floating or UTC),
// and expands no RRULE and does no line unfolding or text unescaping.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace DDay.iCal
{
    public interface IRecurringComponent { string Summary { get; } }
    public interface IICalendarCollection { List<Occurrence> GetOccurrences(DateTime startTime, DateTime endTime); }
    public class Event : IRecurringComponent { public string Summary { get; set; } }
    public class iCalDateTime { public DateTime Local; }
    public class Period { public iCalDateTime StartTime = new iCalDateTime(); }
    public class Occurrence { public Period Period = new Period(); public IRecurringComponent Source; }

    /// <summary>
    /// Unlike DDay.iCal, whose collection holds calendars and works out occurrences when
    /// GetOccurrences is called, this stub is itself the list, with one occurrence per VEVENT built
    /// at load time.
    /// </summary>
    public class iCalendar : List<Occurrence>, IICalendarCollection
    {
        public static IICalendarCollection LoadFromFile(string path)
        {
            iCalendar calendar = new iCalendar();
            Occurrence o = null;
            Event e = null;
            foreach (string line in File.ReadAllLines(path))
            {
                string name = line.Split(';', ':')[0], value = line.Substring(line.IndexOf(':') + 1);
                if (line == "BEGIN:VEVENT") calendar.Add(o = new Occurrence { Source = e = new Event() });
                else if (line == "END:VEVENT") o = null;
                else if (o != null && name == "SUMMARY") e.Summary = value;
                else if (o != null && name == "DTSTART")
                    o.Period.StartTime.Local = DateTime.ParseExact(value, new[] { "yyyyMMdd", "yyyyMMdd'T'HHmmssK" }, CultureInfo.InvariantCulture, DateTimeStyles.None);
            }
            calendar.Sort((a, b) => a.Period.StartTime.Local.CompareTo(b.Period.StartTime.Local));
            return calendar;
        }

        public List<Occurrence> GetOccurrences(DateTime startTime, DateTime endTime)
        {
            return FindAll(o => o.Period.StartTime.Local >= startTime && o.Period.StartTime.Local <= endTime);
        }
    }
}
