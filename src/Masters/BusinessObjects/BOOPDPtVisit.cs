/*
 * Holds a DateTime validity date with visit count, validity days and card day and visit limits as
 * ints.
 */
using System;

namespace Masters.BusinessObjects
{
    public class BOOPDPtVisit
    {
        public DateTime ValidTill { get; set; }
        public int VisitCount { get; set; }
        public int ValidityDays { get; set; }

        public int NoVisit { get; set; }
        public int CardDay { get; set; }
        public int CardVisit { get; set; }
    }
}
