/// <summary>
/// Adds nothing of its own to the NewUIBase class it extends.
/// </summary>
public class UICredit : NewUIBase
{
}
