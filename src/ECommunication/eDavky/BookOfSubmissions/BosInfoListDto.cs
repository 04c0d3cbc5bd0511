/*
 * Holds Book of Submissions records in two serializable arrays, Items and AdditionalItems; nothing
 * here keeps either from being null.
 */
using System.Runtime.Serialization;

namespace ECommunication.eDavky.BookOfSubmissions
{
    [DataContract(Namespace = "http://cz.valvivex.com/")]
    public class BosInfoListDto
    {
        [DataMember]
        public BookOfSubmissionsRecordInfoDto[] AdditionalItems;

        [DataMember]
        public BookOfSubmissionsRecordInfoDto[] Items;
    }
}
