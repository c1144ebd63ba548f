/// <summary>
/// Has no members; all its behaviour comes from NewUIBase.
/// </summary>
public class UIQuit : NewUIBase
{
}
