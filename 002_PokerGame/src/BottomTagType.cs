/// <summary>
/// Names two bottom tag kinds with explicit values 1 and 2, leaving 0 unnamed.
/// </summary>
public enum BottomTagType
{
	MegaBonus=1,
	NoLimit=2
}
