/*
 * Parameters for requesting list items relative to reference values, in a given direction and up
 * to a given length.
 */
using System;
using ECommunication.eDavky.BookOfSubmissions;
using System.Runtime.Serialization;

namespace ECommunication.eDavky
{
    /// <summary>
    /// ReferenceItemValues is an Object array, so the DataContractSerializer needs these KnownType
    /// entries to accept instances of the listed types inside it.
    /// </summary>
    [DataContract(Namespace = "http://cz.valvivex.com/")]
    [KnownType(typeof(SubmissionStateEnumDto))]
    [KnownType(typeof(SubmissionTypeEnumDto))]
    [KnownType(typeof(BookOfSubmissionMessagesDto))]
    public class ListSelectorDto
    {
        [DataMember]
        public RecordsetDirection Direction { get; set; }

        [DataMember]
        public Int32 ExtendToLength { get; set; }

        [DataMember]
        public Object[] ReferenceItemValues { get; set; }

        [DataMember]
        public Int32 RequestedLength { get; set; }
    }
}
