/*
 * Time units from hours and minutes up to calendar days and years, numbered 0 to 3.
 */
namespace ECommunicationServer.Configuration
{
  public enum TimeUnits
  {
    Hours = 0,
    Minutes = 1,
    CalendaryDays = 2,
    CalendaryYears = 3,
  }
}
