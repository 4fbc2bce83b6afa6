/*
 * Maps one row of the "cqframe" table: each property is bound to a column by data annotations, and
 * most values are nullable, so absent fields stay null.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VARAC_Bot.Models;

[Table("cqframe")]
internal class VaracCqframe
{
  /// <summary>
  /// With no Column attribute, the key's column name comes from the property name.
  /// </summary>
  [Key] 
  public int? Id { get; set; }

  /// <summary>
  /// TypeName forces the DATETIME store type for this column.
  /// </summary>
  [Column("cqframe_time", TypeName = "DATETIME")]
  public DateTime? Cqframe_Time { get; set; }

  [Column("cqframe_type_id")]
  public int? Cqframe_Type_Id { get; set; }

  [Column("frequency")]
  public int? Frequency { get; set; }

  [Column("bandwidth")]
  public string? Bandwidth { get; set; }

  [Column("from_callsign")]
  public string? From_Callsign { get; set; }

  [Column("snr")]
  public int? Snr { get; set; }

  [Column("slot")]
  public string? Slot { get; set; }

  [Column("data")]
  public string? Data { get; set; }
  
  [Column("locator")]
  public string? Locator { get; set; }
  
  /// <summary>
  /// These flags default to false, so a new row that never sets them stores false rather than null.
  /// </summary>
  [Column("is_emcomm")]
  public bool Is_Emcomm { get; set; } = false;
  
  [Column("band")]
  public string? Band { get; set; }
  
  /// <summary>
  /// Unlike the other strings, this is non-nullable and starts as an empty string.
  /// </summary>
  [Column("guid")]
  public string Guid { get; set; } = string.Empty;
  
  [Column("is_email_gateway")] 
  public bool Is_EmailGateway { get; set; } = false;
  
  [Column("is_ai_gateway")]
  public bool Is_AiGateway { get; set; } = false;
  
  [Column("is_bbs")]
  public bool Is_BBS { get; set; } = false;
  
  /// <summary>
  /// The property name differs from its column name, "diploma".
  /// </summary>
  [Column("diploma")]
  public bool Has_Diploma { get; set; } = false;
}
