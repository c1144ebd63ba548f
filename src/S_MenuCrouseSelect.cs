/// <summary>
/// A menu panel with no behaviour beyond NewUIBase's show and hide.
/// </summary>
public class S_MenuCrouseSelect : NewUIBase
{
}
