/*
 * Carries an inpatient record's admit room and current room, each as an ID, a name, date and time
 * strings and a ward string. It also holds the charge fields (head, bill type, panel, rate,
 * quantity, amount, discount, net) and a NewRoomID and NewRoomNo.
 */
namespace Masters.BusinessObjects
{
    public class BOIPDRoomDetails
    {
        public int IPDID { get; set; }
        public int AdmitRoomID { get; set; }
        public string AdmitRoom { get; set; }
        public string AdmitRoomDate { get; set; }
        public string AdmitRoomTime { get; set; }
        public int CurrentRoomID { get; set; }
        public string CurrentRoom { get; set; }
        public string CurrentRoomDate { get; set; }
        public string CurrentRoomTime { get; set; }
        public int HeadID { get; set; }
        public string Head { get; set; }
        public int BillTypeID { get; set; }
        public int PanelID { get; set; }
        public int NewRoomID { get; set; }
        public string NewRoomNo { get; set; }
        public double Rate { get; set; }
        public int Qty { get; set; }
        /// <summary>
        /// Amt and NetPay are stored values, not derived here from Rate, Qty or the discount
        /// fields.
        /// </summary>
        public double Amt { get; set; }
        public int DisByID { get; set; }
        public double DisPer { get; set; }
        public double DisAmt { get; set; }
        public double NetPay { get; set; }
        /// <summary>
        /// Typee and SaveFor are free strings, and this class fixes no set of allowed values.
        /// </summary>
        public string Typee { get; set; }
        public string AdmitRoom_Ward { get; set; }
        public string CurrentRoom_Ward { get; set; }
        public string SaveFor { get; set; }
        public int LoginID { get; set; }
    }
}
