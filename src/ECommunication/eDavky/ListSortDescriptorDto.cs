/*
 * Names one property to sort by and its direction; the debugger shows an instance as the property
 * name followed by the direction.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace ECommunication.eDavky
{
    [DebuggerDisplay("{PropertyName} {SortDirection}")]
    [DataContract(Namespace = "http://cz.valvivex.com/")]
    public class ListSortDescriptorDto
    {
        public ListSortDescriptorDto() { }

        /// <summary>
        /// Rejects a null, empty or whitespace name with ArgumentNullException; the parameterless
        /// constructor skips this check and leaves PropertyName null.
        /// </summary>
        public ListSortDescriptorDto(string propertyName, ListSortDirection sortDirection)
        {
            if (String.IsNullOrWhiteSpace(propertyName))
            {
                throw new ArgumentNullException("propertyName");
            }

            this.PropertyName = propertyName;
            this.SortDirection = sortDirection;
        }

        [DataMember]
        public String PropertyName { get; set; }

        [DataMember]
        public ListSortDirection SortDirection { get; set; }
    }
}
