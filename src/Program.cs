/*
 * Reads an iCalendar file and turns each event occurrence in the current calendar year into a new
 * all-day item in a SharePoint list, using the Lists web service. The whole import runs in the
 * Program constructor, which Main calls. Each occurrence is sent as its own batch holding one New
 * method. The first exception ends the loop and is written to the console.
 */
using System;
using System.Xml;
using System.Web.Services.Protocols;
using System.Net;
using ImportICalendar.WService;
using DDay.iCal;

namespace ImportICalendar
{
    class Program
    {
        public Program()
        {
            IICalendarCollection icalendarCollection = iCalendar.LoadFromFile(@"D:\dump\holidays.ics");

            try
            {
                // Set up the WSS9 Lists service
                Lists listsService = new Lists();
                listsService.Url = "http://sharepoint.example/sites/caltest/_vti_bin/Lists.asmx";

                // Set up WSS9 credentials
                listsService.Credentials = new NetworkCredential("listimporter", @"<password>", @"EXAMPLEDOMAIN");

                // The range runs from January 1 to December 31 of today's year, so each run
                // imports only that year's occurrences.
                foreach (Occurrence o in icalendarCollection.GetOccurrences(new DateTime(DateTime.Today.Year, 1, 1), new DateTime(DateTime.Today.Year, 12, 31)))
                {
                    DateTime dt = o.Period.StartTime.Local;

                    // Occurrences whose source is not a recurring component are skipped.
                    IRecurringComponent component = o.Source as IRecurringComponent;
                    if (component != null)
                    {
                        // Escaping turns characters such as < and & into entities, so the summary
                        // can be spliced into the XML string below.
                        string name = System.Security.SecurityElement.Escape(component.Summary);
                        string startDate = String.Format("{0}T{1}Z", dt.ToString("yyyy-MM-dd"), dt.ToString("HH:mm:ss"));
                        string endDate = String.Format("{0}T{1}Z", dt.ToString("yyyy-MM-dd"), dt.ToString("HH:mm:ss"));

                        XmlDocument xmlDoc = new System.Xml.XmlDocument();

                        //Add a ADD CAML Element
                        XmlElement batchOuterElement = xmlDoc.CreateElement("Batch");

                        //Add Child elements
                        string sb = "<Method ID=\"1\" Cmd=\"New\">";
                        sb += "<Field Name=\"Location\"></Field>";
                        sb += "<Field Name=\"EventDate\">" + startDate + "</Field>";
                        sb += "<Field Name=\"EndDate\">" + endDate + "</Field>";
                        sb += "<Field Name=\"Description\">" + name + "</Field>";
                        sb += "<Field Name=\"Title\">" + name + "</Field>";
                        sb += "<Field Name=\"fAllDayEvent\">1</Field>";
                        sb += "</Method>";

                        // Setting InnerXml parses the string into children of Batch. Malformed
                        // markup throws here, and the catch then ends the import.
                        batchOuterElement.InnerXml = sb;

                        listsService.UpdateListItems("Public Holidays", batchOuterElement);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error occurred : " + ex.ToString());

            }
        }


        static void Main(string[] args)
        {
            
            // Constructing Program performs the import.
            new Program();
        
        }
    }
}
