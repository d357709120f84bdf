using UnityEngine;

/// <summary>
/// Marks a screen (HUD, pause screen, game over screen) that MenuManager shows and closes.
/// </summary>
public class Menu : MonoBehaviour {
}
