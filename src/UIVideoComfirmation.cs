/// <summary>
/// Defines nothing beyond what NewUIBase already provides.
/// </summary>
public class UIVideoComfirmation : NewUIBase
{
}
