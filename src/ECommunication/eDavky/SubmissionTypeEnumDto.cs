/*
 * Wraps a submission type as one serializable Int32, registered as a known type of
 * ListSelectorDto.
 */
using System;
using System.Runtime.Serialization;

namespace ECommunication.eDavky
{
    [DataContract(Namespace = "http://cz.valvivex.com/")]
    public class SubmissionTypeEnumDto
    {

        [DataMember]
        public Int32 Value { get; set; }

    }
}
