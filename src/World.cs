public class World : MonoInstance<World>
{
	public S_EssePlayer sochoVib_Man;
	public Map cytarenVib_Map;
	// Added to world x and z to give map coordinates.
	public Vector3i centerAxis;
	public bool isTutorial;
	public PortalController portalController;
	public TamedEntityManager tamedEntityManager;
}
