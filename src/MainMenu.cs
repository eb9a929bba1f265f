/*
 * Calls UnitElement.ClearList before switching to the scene named loading.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public void OnPlay()
    {
        UnitElement.ClearList();
        SceneManager.LoadScene("loading");
    }
}
