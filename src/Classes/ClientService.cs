/*
 * One booking, joining a client to a service through ClientID and ServiceID.
 */
using System;

namespace DemoProb.Classes
{
    public partial class ClientService
    {
        public int ID { get; set; }
        public int ClientID { get; set; }
        public int ServiceID { get; set; }
        /// <summary>
        /// Mapped in BaseSchool to a timestamp column without time zone.
        /// </summary>
        public DateTime StartTime { get; set; }
        /// <summary>
        /// "email,phone", as RecordForService writes it.
        /// </summary>
        public string Comment { get; set; }
    }
}
