/*
 * Both Start and Update are empty, so this component has no effect.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class ToBotChecker : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
