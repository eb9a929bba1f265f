/*
 * Quits the application once delay seconds of frame time have built up since the component started
 * updating.
 */
using UnityEngine;

public class DropAppScript : MonoBehaviour
{
    [SerializeField]
    private float delay;
    private float timer;

    void Start()
    {

    }

    void Update()
    {
        if (timer < delay)
        {
            timer += Time.deltaTime;
        }
        else
        {
            Application.Quit();
        }
    }
}
