using UnityEngine;

public class RummyPlayerPositions {

	/// <summary>
	/// Seat anchors for five seats; every table here is indexed by the same seat number, so all
	/// must keep five entries in matching order.
	/// </summary>
	public static readonly Vector2[] PLAYER_POSITION = {
		new Vector2(-65, -100),
		new Vector2(400, -50),
		new Vector2(300, 202),
		new Vector2(-315, 202),
		new Vector2(-410, -50)
	};
	
	/// <summary>
	/// Chip bar offsets per seat: seat 0 differs, and seats 1 to 4 share one offset.
	/// </summary>
	public static readonly Vector2[] CHIPBAR_POSITION = {
        new Vector2(132, -45),
        new Vector2(0, -95),
        new Vector2(0, -95),
        new Vector2(0, -95),
        new Vector2(0, -95)
    };
    public static readonly Vector2[] DEALER_ICON_POSITION = {
        new Vector2(58, 70),
        new Vector2(-58, 70),
        new Vector2(-63, 60),
        new Vector2(63, 60),
        new Vector2(58, 70)
    };
    public static readonly Vector2[] BET_POSITION = {
        new Vector2(157, 41),
        new Vector2(-125, -40),
        new Vector2(-120, -55),
        new Vector2(130, -50),
        new Vector2(128, -35)
    };
    /// <summary>
    /// Per-seat offsets for the turn arrow, laid out like the dealer icon and bet tables.
    /// </summary>
    public static readonly Vector2[] ARROW_POSITION = {
        new Vector2(73, 46),
        new Vector2(-81, 2),
        new Vector2(-76, -14),
        new Vector2(80, -10),
        new Vector2(77, 6)
    };
    public static readonly Vector2[] CHAT_POSITION = {
        new Vector2(63, 102),
        new Vector2(-73, 102),
        new Vector2(-78, 100),
        new Vector2(85, 100),
        new Vector2(73, 104)
    };
    /// <summary>
    /// A value of −1 mirrors the chat group horizontally for seats 0, 3 and 4, and 1 leaves it as
    /// is.
    /// </summary>
    public static readonly float[] CHAT_GROUP_SCALE_X =
    {
        -1,
        1,
        1,
        -1,
        -1
    };
}
