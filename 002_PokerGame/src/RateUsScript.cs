/// <summary>
/// The rate-us popup.
/// </summary>
public class RateUsScript : BasePopup
{
}
