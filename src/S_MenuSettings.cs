/// <summary>
/// Declares no members, so NewUIBase alone defines how it behaves.
/// </summary>
public class S_MenuSettings : NewUIBase
{
}
