/// <summary>
/// Carries the name of the scene that the loading screen opens next.
/// </summary>
public class Ego_crushSingleton : Singleton<Ego_crushSingleton>
{
	public string levelname;
}
