using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VARAC_Bot.Models;

/// <summary>
/// One row per Utils.Events value in the bot's own database: the time of the newest item of that
/// kind already handled, stored in the same form as the main program's times.
/// </summary>
[Table("last_event")]
internal class VaracBotLastEvent
{
  [Key]
  [Column("event")]
  public string Event { get; set; } = string.Empty;

  [Column("last_time", TypeName = "DATETIME")]
  public DateTime? LastTime { get; set; }
}
