/*
 * Activates a screen's object to show it, and deactivates a Menu's object to close it.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {

    public void ShowMenu(GameObject menu)
    {
        menu.SetActive(true);
    }

    public void CloseMenu(Menu menu)
    {
        menu.gameObject.SetActive(false);
    }
}
