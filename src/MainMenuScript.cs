using UnityEngine;

/// <summary>
/// Holds the main menu scene's sound controller for the menu buttons.
/// </summary>
public class MainMenuScript : MonoBehaviour
{
	public GameSoundControllerScript soundController;
}
