/// <summary>
/// Shared tag name constants, compared against GameObject tags in trigger handlers.
/// </summary>
public class Tags {
	public static readonly string PLAYER = "Player";
	public static readonly string LAMP = "Lamp";
	public static readonly string LAMP_BASE = "LampBase";
	public static readonly string LAMP_HOLDER = "LampHolder";
}
