/// <summary>The blocks of the world, with metadata per block and a biome per column.</summary>
public class Map
{
	private BlockType[,,] blocks;
	private int[,,] metaData;
	private int[,] biomes;

	public Map(int width, int height, int depth)
	{
		blocks = new BlockType[width, height, depth];
		metaData = new int[width, height, depth];
		biomes = new int[width, depth];
	}

	public bool IsBlockExist(int x, int y, int z)
	{
		return x >= 0 && y >= 0 && z >= 0 && x < blocks.GetLength(0) && y < blocks.GetLength(1) && z < blocks.GetLength(2);
	}

	public BlockType GetBlockType(int x, int y, int z)
	{
		return blocks[x, y, z];
	}

	public int GetBlockMetaData(int x, int y, int z)
	{
		return metaData[x, y, z];
	}

	public int GetBiomeAt(int x, int z)
	{
		return biomes[x, z];
	}

	/// <summary>The y of the top solid block of the column, -1 where there is none.</summary>
	public int GetHeight(int x, int z)
	{
		for (int y = blocks.GetLength(1) - 1; y >= 0; y--)
		{
			if (IsBlockExist(x, y, z) && blocks[x, y, z] == BlockType.Stone)
			{
				return y;
			}
		}
		return -1;
	}

	public void SetBlock(int x, int y, int z, BlockType type, int meta = 0)
	{
		blocks[x, y, z] = type;
		metaData[x, y, z] = meta;
	}

	public void SetBiome(int x, int z, int biome)
	{
		biomes[x, z] = biome;
	}
}
