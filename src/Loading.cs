/*
 * Animates a label as the word followed by one to three dots, updated every half second for as
 * long as the component runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    public Text LoadingText;

    private int dotsCount = 0;
    private string loading = "Loading";

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(TextAnimation());
    }

    IEnumerator TextAnimation()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            // This cycles 1, 2, 0, and the loop adds dotsCount + 1 dots, so the first update shows
            // two dots, then three, then one.
            dotsCount = (dotsCount + 1) % 3;
            string dots = string.Empty;
            for (int i = 0; i <= dotsCount; i++)
            {
                dots += ".";
            }

            LoadingText.text = loading + dots;
        }
    }
}
