using UnityEngine;

/// <summary>
/// The fight's GUI: when the engine ends the game it opens the game-over panel, or the
/// game-completed panel when the human has won the last round; it holds the loading indicator and
/// registers itself with the SingletonClass.
/// </summary>
public class GUIScript : MonoBehaviour
{
	public GameObject LoadingIndicator;
	public GameObject GameOver;
	public GameObject GameCompleted;
	private SingletonClass gameManager = SingletonClass.GetInstance();

	void Awake()
	{
		gameManager.guiscript = this;
		UFE.OnGameEnds += OnGameEnds;
	}

	void OnDestroy()
	{
		UFE.OnGameEnds -= OnGameEnds;
	}

	void OnGameEnds(Character_Info winner, Character_Info loser)
	{
		// A won round has already moved roundNumber on: past the last round of the last level, the game is completed.
		bool lastRoundWon = winner == UFE.config.player2Character && gameManager.roundNumber > gameManager.TOTALLEVELS * gameManager.LEVELROUNDS;
		(lastRoundWon ? GameCompleted : GameOver).SetActive(true);
	}
}
