/*
 * Holds a metadata string together with a priority and an optional array of destination field
 * names. The constructors chain: the one-argument form passes null field names, the two-argument
 * form adds DefaultPriority, and both end in the three-argument constructor, which assigns through
 * the properties.
 */
using System;

namespace Obvaro.SDK
{

    public class MetaDataValue
    {
        /// <summary>
        /// Read only when an instance is built through a shorter constructor, so changing it alters
        /// the priority of later instances, not existing ones.
        /// </summary>
        public static int DefaultPriority = 0;

        private string value;
        private int priority;
        private String[] destinationFieldNames;

        public String Value
        {
            get
            {
                return value;
            }
            set
            {
                this.value = value;
            }
        }
        public int Priority
        {
            get
            {
                return priority;
            }
            set
            {
                priority = value;
            }
        }
        public String[] DestinationFieldNames
        {
            get
            {
                return destinationFieldNames;
            }
            set
            {
                destinationFieldNames = value;
            }
        }



        public MetaDataValue(String value) : this(value, null)
        {
       
        }

        public MetaDataValue(String value, String[] destFieldNames) : this(value, destFieldNames, DefaultPriority)
        {
        }

        public MetaDataValue(String value, String[] destFieldNames, int priority)
        {
            Value = value;
            DestinationFieldNames = destFieldNames;
            Priority = priority;
        }
    }
}
