/*
 * Maps each row of the vmail table onto one object, binding every property to a column by the name
 * given in its Column attribute.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace VARAC_Bot.Models
{
    [Table("vmail")]
    class VaracVmail
    {

        [Column("id")]
        public int? Id { get; set; }
        [Column("guid")]
        public string Guid { get; set; } =string.Empty;
        /// <summary>
        /// The three timestamps are stored as DATETIME and are nullable, so a message can lack any
        /// of them.
        /// </summary>
        [Column("creation_time", TypeName = "DATETIME")]
        public DateTime? Creation_Time { get; set; }
        [Column("sent_time", TypeName = "DATETIME")]
        public DateTime? Sent_Time { get; set; }
        [Column("received_time", TypeName = "DATETIME")]
        public DateTime? Received_Time { get; set; }
        [Column("folder_id")]
        public int Folder_Id { get; set; }
        [Column("vmail_via")]
        public string? Vmail_Via { get; set; }
        /// <summary>
        /// Guid, recipient and sender start as empty strings rather than null, unlike the optional
        /// text fields.
        /// </summary>
        [Column("vmail_to")]
        public string Vmail_To { get; set; } = string.Empty;
        [Column("vmail_from")]
        public string Vmail_From { get; set; } = string.Empty;
        [Column("delivery_band")]
        public string? Delivery_Band { get; set; }
        [Column("delivery_snr")]
        public string? Delivery_Snr { get; set; }
        [Column("subject")]
        public string? Subject { get; set; }
        [Column("msg")]
        public string? Msg { get; set; }
        /// <summary>
        /// Both flags default to false until a value is assigned.
        /// </summary>
        [Column("read_status")]
        public bool Read_Status { get; set; }
        [Column("is_deleted")]
        public bool Is_Deleted { get; set; }
    }
}
