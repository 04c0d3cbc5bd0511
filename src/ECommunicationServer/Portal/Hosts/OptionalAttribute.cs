/*
 * Marker attribute that can be placed only on parameters and carries no data.
 */
using System;

namespace ECommunicationServer.Portal.Hosts
{
  [AttributeUsage(AttributeTargets.Parameter)]
  public class OptionalAttribute : Attribute
  {
    public OptionalAttribute()
    {
      
    }
  }
}
