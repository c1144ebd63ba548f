/// <summary>
/// A menu panel whose mode ChangeMode flips between Normal and Edit.
/// </summary>
public class MenuSelect : NewUIBase
{
	public enum SelectMode
	{
		Normal,
		Edit
	}

	public SelectMode mode;

	public void ChangeMode()
	{
		mode = mode == SelectMode.Normal ? SelectMode.Edit : SelectMode.Normal;
	}
}
