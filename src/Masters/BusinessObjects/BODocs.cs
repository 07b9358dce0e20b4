/*
 * Holds a date string with a list of document entries, each giving a name, URL, path and target.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BODocument
    {
        public string Namee { get; set; }
        public string URL { get; set; }
        public string Path { get; set; }
        public string Target { get; set; }
    }

    public class BODocs
    {
        public string Datee { get; set; }
        public List<BODocument> BODocument { get; set; }
    }
}
