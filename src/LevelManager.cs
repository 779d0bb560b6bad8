using UnityEngine;

public class LevelManager : MonoBehaviour
{
	// The player's game-wide values, kept on the level manager's object.
	public static ModelInfo game_player_model;

	void Awake()
	{
		game_player_model = GetComponent<ModelInfo>();
	}
}
