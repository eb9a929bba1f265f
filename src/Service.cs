/*
 * Base for components that ServiceManager runs by calling Execute each frame.
 */
using UnityEngine;

public abstract class Service : MonoBehaviour
{
    public abstract void Execute();
}
