/// <summary>
/// A menu panel that only shows and hides through NewUIBase.
/// </summary>
public class MenuDailyReward : NewUIBase
{
}
