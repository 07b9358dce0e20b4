/*
 * Holds one setting tied to a form, with a bool value, a visibility flag and a default, plus a
 * list type and a minimal form pair of id and name.
 */
using System;
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOSettings
    {
        public int ID { get; set; }
        public int FormID { get; set; }
        public string FormName { get; set; }
        public string SettingCode { get; set; }
        public string SettingName { get; set; }
        /// <summary>
        /// Value is bool while DefaultValue is a string, so applying a default means converting
        /// text to bool outside this class.
        /// </summary>
        public bool Value { get; set; }
        public bool Show { get; set; }
        public Boolean IsDefault { get; set; }
        public string DefaultValue { get; set; }
        public Boolean IsDeleted { get; set; }
        public int LoginID { get; set; }
    }

    public class BOSettingList : List<BOSettings>
    {
    }

    public class BOForm
    {
        public int FormID { get; set; }
        public string FormName { get; set; }
    }
}
