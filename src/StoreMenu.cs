/*
 * Button handler that hides the store panel and shows the main menu.
 */
using UnityEngine;

public class StoreMenu : MonoBehaviour
{

	public GameObject mainMenu;
	public GameObject storeMenu;


	public void MainMenu()
	{
		storeMenu.SetActive(false);
		mainMenu.SetActive(true);
	}

}
