/*
 * Keeps one persistent manager. On wake it activates its child objects. Each frame it calls
 * Execute on every Service in its children, and GetService finds a child by type.
 */
using UnityEngine;

public class ServiceManager : MonoBehaviour
{
    static private ServiceManager _instance;

    private void Awake()
    {
        // A later copy destroys only this component, not its GameObject, and skips activation.
        if (_instance)
        {
            DestroyImmediate(this);
            return;
        }
        _instance = this;
        DontDestroyOnLoad(gameObject);
        ActivateServices();
    }

    private void ActivateServices()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(true);
        }
    }

    void Update()
    {
        // Inactive children are not returned here, so their Execute is skipped.
        foreach (Service child in GetComponentsInChildren<Service>())
        {
            child.Execute();
        }
    }

    public T GetService<T>() where T : Service
    {
        return GetComponentInChildren<T>();
    }

    public static ServiceManager GetInstance()
    {
        return _instance;
    } 
}
