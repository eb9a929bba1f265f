// Stand-in for the SmoothFollow camera asset: own code, keeps its object behind and above the target, looking at it.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public float distance = 10f;
    public float height = 5f;
    public float heightDamping = 2f;
    public float rotationDamping = 3f;

    private void LateUpdate()
    {
        if (!target) return;

        float wantedYaw = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;

        float yaw = Mathf.LerpAngle(transform.eulerAngles.y, wantedYaw, rotationDamping * Time.deltaTime);
        float currentHeight = Mathf.Lerp(transform.position.y, wantedHeight, heightDamping * Time.deltaTime);

        Vector3 position = target.position - Quaternion.Euler(0f, yaw, 0f) * Vector3.forward * distance;
        position.y = currentHeight;
        transform.position = position;

        Vector3 look = target.position - position;
        if (look.sqrMagnitude > 0f) transform.rotation = Quaternion.LookRotation(look);
    }
}
