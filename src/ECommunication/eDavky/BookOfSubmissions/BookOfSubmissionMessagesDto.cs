/*
 * Carries a serializable array of submission message infos, with a Count that reads zero instead
 * of failing when the array is null.
 */
using System.Runtime.Serialization;

namespace ECommunication.eDavky.BookOfSubmissions
{
    [DataContract(Namespace = "http://cz.valvivex.com/")]
    public class BookOfSubmissionMessagesDto
    {
        [DataMember]
        public MessageInfoDto[] MessageInfos;

        public int Count
        {
            get
            {
                int length = 0;
                if(MessageInfos != null)
                {
                    length = MessageInfos.Length;
                }
                return length;
            }
        }
    }
}
