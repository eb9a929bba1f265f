/*
 * Shows a scripted series of loading messages, ten seconds each. It then shows one randomly picked
 * error line and reveals a retry button that loads the game scene. Both steps run in a single
 * coroutine started on Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Statuses : MonoBehaviour
{
    public Text Status;
    public GameObject ButtonTryAgain;

    private int index = -1;
    private string[] statuses = new string[] {
        "Loading textures...",
        "Loading 3d models...",
        "Loading sounds...",
        "Loading music...",
        "Uncompressing textures...",
        "Uncompressing 3d models...",
        "Uncompressing sounds...",
        "Uncompressing music...",
        "Loading the scene..."
    };

    private string[] randomError = new string[]
    {
        "Failed to activate your license... try again...",
        "Error 404. try again...",
        "Failed to initialize your graphics card. try again...",
        "Not sufficient memory. try again...",
        "Could not write to SD card. try again...",
        "Uncought exception. try again...",
        "Error code: 0x4023455. try again...",
        string.Empty
    }; 

    void Start()
    {
        StartCoroutine(StatusAnimation());
    }

    IEnumerator StatusAnimation()
    {
        while (true)
        {
            // index starts at -1, so the first pass shows entry 0. With nine statuses, the tenth
            // pass (index 9, about 90 seconds in) takes the error branch.
            index++;
            if (index < statuses.Length)
            {
                Status.text = statuses[index];
            }
            else
            {
                // Random.Range with int bounds excludes the maximum, so any entry of the array can
                // be picked.
                Status.text = randomError[Random.Range(0, randomError.Length)];
                break;
            }
            yield return new WaitForSeconds(10);
        }

        // This runs only after the loop breaks, which ends the coroutine.
        ButtonTryAgain.SetActive(true);
    }

    public void OnTryAgain()
    {
        SceneManager.LoadScene("game");
    }
}
