/*
 * Data-contract paging direction; both values are marked so they can cross service calls.
 */
using System.Runtime.Serialization;

namespace ECommunication.eDavky
{
  [DataContract(Namespace="http://cz.vendor.example/")]
  public enum RecordsetDirection
  {
    [EnumMember]
    Forward,
    [EnumMember]
    Backward,
  }
}
