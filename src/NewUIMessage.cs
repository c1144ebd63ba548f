/// <summary>
/// A panel that puts the given text into its label and then shows itself.
/// </summary>
public class NewUIMessage : NewUIBase
{
	public UILabel txtMessage;

	public void ShowErrorMessage(string message)
	{
		txtMessage.text = message;
		Show();
	}
}
