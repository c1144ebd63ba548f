/// <summary>
/// A named biome; a map column's biome number indexes biomeList, so 0 is Plains and 1 is Desert.
/// </summary>
public class Biome
{
	public static Biome[] biomeList = new Biome[]
	{
		new Biome("Plains"),
		new Biome("Desert"),
		new Biome("Forest"),
		new Biome("Snow")
	};

	public string name;

	public Biome(string name)
	{
		this.name = name;
	}
}
