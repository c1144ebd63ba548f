/// <summary>
/// Inherits everything from NewUIBase and declares no members.
/// </summary>
public class UIPurchaseConfirmationInMain : NewUIBase
{
}
