/// <summary>
/// An intro panel: Initialize hides it and resets page to 0, and StartIntro shows it.
/// </summary>
public class S_MenuIntro : NewUIBase
{
	public bool IsEnabled;
	public int page;

	public void Initialize()
	{
		Hide();
		page = 0;
	}

	public void StartIntro()
	{
		Show();
	}
}
