/*
 * Bundles a Book of Submissions filter with an array of sort descriptors into one serializable
 * list state.
 */
using System.Runtime.Serialization;

namespace ECommunication.eDavky.BookOfSubmissions
{
    [DataContract(Namespace = "http://cz.valvivex.com/")]
    public class BosListStatusDto
    {
        [DataMember]
        public BookOfSubmissionsFilterDto Filter { get; set; }

        [DataMember]
        public ListSortDescriptorDto[] Order { get; set; }
    }
}
