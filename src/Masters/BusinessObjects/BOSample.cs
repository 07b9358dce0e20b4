/*
 * Sample record whose empty constructor leaves the id at zero, the name null and every flag false,
 * plus a bare list type.
 */
using System;
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOSample
    {
        public BOSample()
        { }
        public int SampleId { get; set; }
        public string SampleName { get; set; }
        public Boolean IsLock { get; set; }
        public Boolean IsDeleted { get; set; }
        public int LoginID { get; set; }
        public Boolean CanModify { get; set; }
    }

    public class BOSampleList : List<BOSample>
    {
    }
}
