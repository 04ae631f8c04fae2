/*
 * Switches between the menu and game canvases by toggling their active state, and each method does
 * nothing unless both canvases are assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DMGameManager : MonoBehaviour 
{
	public GameObject menuCanvas;
	public GameObject gameCanvas;



	private void Start()
	{
	}
	
	public void StartGame()
	{
        if (menuCanvas != null && gameCanvas != null)
        {
            menuCanvas.SetActive(false);
            gameCanvas.SetActive(true);
        }
    }

    public void BackToMenu()
    {
        if (menuCanvas != null && gameCanvas != null)
        {
            menuCanvas.SetActive(true);
            gameCanvas.SetActive(false);
        }
    }
}
