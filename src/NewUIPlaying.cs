/// <summary>
/// The in-play panel: the mount label shows the name of a MountState, and the magic label shows the
/// player's magic cut to a whole number, so 7.9 shows as 7.
/// </summary>
public class NewUIPlaying : NewUIBase
{
	public enum MountState
	{
		Summon,
		Dismount
	}

	public UILabel txtBiome;
	public UILabel txtMount;
	public UILabel txtMagic;

	public void SetMountButton(MountState state)
	{
		txtMount.text = state.ToString();
	}

	public void RefreshMagicButton()
	{
		txtMagic.text = ((int)MonoInstance<World>.instance.sochoVib_Man.skillManager.magic).ToString();
	}
}
