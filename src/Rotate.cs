using UnityEngine;

public class Rotate : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Needs a Rigidbody on this object. Spins about Y at one radian per second.
        GetComponent<Rigidbody>().angularVelocity = new Vector3(0, 1, 0);
    }
}
