/*
 * Maps the "broadcast" table of the main program's database, read through VaracDbContext.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VARAC_Bot.Models;

[Table("broadcast")]
internal class VaracBroadcast
{
  [Key]
  [Column("id")]
  public int Id { get; set; }

  /// <summary>
  /// Nullable, so the newest BroadcastTime taken by UpdateLastEvents is null on an empty table.
  /// </summary>
  [Column("broadcast_time", TypeName = "DATETIME")]
  public DateTime? BroadcastTime { get; set; }

  [Column("from_callsign")]
  public string? From_Callsign { get; set; }

  [Column("to_callsign")]
  public string? To_Callsign { get; set; }

  [Column("broadcast_message")]
  public string? Broadcast_message { get; set; }

  [Column("snr")]
  public int? Snr { get; set; }
}
