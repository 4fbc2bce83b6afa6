/*
 * Maps one row of the "vmail_relay_notification" table through data annotations, with an explicit
 * "id" key column.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VARAC_Bot.Models;

[Table("vmail_relay_notification")]
internal class VaracRelay
{
  [Key] 
  [Column("id")]
  public int Id { get; set; }

  [Column("relay_notification_time", TypeName = "DATETIME")]
  public DateTime? RelayNotificationTime { get; set; }

  [Column("frequency")]
  public int Frequency { get; set; }

  [Column("from_callsign")]
  public string? FromCallsign { get; set; }

  /// <summary>
  /// The deletion marker is kept as an int column, not a bool.
  /// </summary>
  [Column("is_deleted")]
  public int IsDeleted { get; set; }

  [Column("guid")]
  public string Guid { get; set; } = string.Empty;
}
