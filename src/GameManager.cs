/// <summary>
/// Game-wide state that outlives scene loads. FadeProcess is set once a screen fade has ended.
/// </summary>
public class GameManager {
	static GameManager instance;
	public bool FadeProcess;

	public static GameManager Instance {
		get {
			if (instance == null)
				instance = new GameManager ();
			return instance;
		}
	}
}
