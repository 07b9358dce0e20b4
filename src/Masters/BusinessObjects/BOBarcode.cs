/*
 * Holds one barcode record: its IDs, the centre and assigned centre, booking, user, audit fields
 * and display names. BOBarcodeList is a plain list of them with no added behaviour.
 */
using System;
using System.Web;
using System.Collections.Generic;

namespace Masters.BusinessObjects {
   public class BOBarcode {
       public BOBarcode() { }

       public int BarcodeMasterId { get; set; }
       public int BarcodeId { get; set; }
       public int CentreId { get; set; }
       /// <summary>
       /// Dated is a string, while CreatedAt and ModifiedAt are DateTime, so Dated's format is set
       /// by whoever fills it.
       /// </summary>
       public string Dated { get; set; }
       public int BRNo { get; set; }
       public string Barcode { get; set; }
       public int UserID { get; set; }
       public int AsignCentreId { get; set; }
       public int BookingId { get; set; }
       public int LoginID { get; set; }
       /// <summary>
       /// MinBRNo and MaxBRNo are plain properties next to BRNo, and nothing here keeps the minimum
       /// below the maximum.
       /// </summary>
       public int MaxBRNo { get; set; }
       public int MinBRNo { get; set; }
       public DateTime CreatedAt { get; set; }
       public int CreatedBy { get; set; }
       public DateTime ModifiedAt { get; set; }
       public int ModifiedBy { get; set; }
       public string Centre { get; set; }
       public string AssignCentre { get; set; }
       public string User { get; set; }
   }

   public class BOBarcodeList : List<BOBarcode> {
       public BOBarcodeList() { }

   }
}
