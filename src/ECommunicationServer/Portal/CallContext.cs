/*
 * Carries per-call data sent alongside a request: a key-value bag reached through the indexer,
 * plus the caller's employee, user and computer name strings.
 */
using System;
using System.Collections.Generic;

namespace ECommunicationServer.Portal
{
  [Serializable]
  internal class CallContext
  {
    private Dictionary<String, Object> _params;

    public CallContext()
    {
    }

    /// <summary>
    /// The dictionary is created on first access, so the indexer, which goes through this property,
    /// never sees null.
    /// </summary>
    internal Dictionary<String, Object> Params
    {
      get
      {
        if (_params == null)
        {
          _params = new Dictionary<String, Object>();
        }
        return _params;
      }
    }

    public Object this[String key]
    {
      get
      {
        Object value;
        // A missing key yields null instead of throwing, so a stored null and an absent key look
        // the same.
        if (Params.TryGetValue(key, out value))
          return value;
        return null;
      }
      set { Params[key] = value; }
    }

    public String Employee { get; set; }

    public String User { get; set; }

    public String ComputerName { get; set; }
  }
}
