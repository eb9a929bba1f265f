/*
 * Keeps this transform at a fixed world offset of 5 up and 10 back from _target each frame,
 * without changing rotation.
 */
using UnityEngine;

public class CameraController : MonoBehaviour 
{
    [SerializeField]
    private GameObject _target;

	void Start () 
    {
        
	}

    void Update()
    {
        if (_target)
        {
            transform.position = _target.transform.position + new Vector3(0f,5f,-10f);
        }
    }
}
