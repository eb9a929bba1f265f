/*
 * Base for the camera controllers. CheckBoards clamps pitch to the allowed range, height to
 * _minPosY through _maxPosY and horizontal position to a rectangle; subclasses call it after
 * moving the camera each frame.
 */
using UnityEngine;

public class GlobalCameraController : MonoBehaviour
{
    [SerializeField]
    private float _maxAngleX = 75f;
    [SerializeField]
    private float _minAngleX = -75f;

    [SerializeField]
    private float _minPosY = 2f;
    [SerializeField]
    private float _maxPosY = 12f;

    [SerializeField]
    private float _bordPosMinX = -20f;
    [SerializeField]
    private float _bordPosMaxX = 20f;
    [SerializeField]
    private float _bordPosMinZ = -20f;
    [SerializeField]
    private float _bordPosMaxZ = 20f;

    public void CheckBoards()
    {
        // eulerAngles.x reads back in 0 to 360, so a downward pitch past 75 shows as 75 to 180. It
        // is cut back to exactly 75, keeping yaw and roll.
        if (transform.eulerAngles.x > _maxAngleX)
        {
            if (transform.eulerAngles.x < 180f)
            {
                transform.eulerAngles -= new Vector3(transform.eulerAngles.x - _maxAngleX, 0, 0);
            }
        }
        // An upward pitch beyond the limit reads between 180 and 285 (-75 + 360) and is snapped to
        // -75 with roll zeroed. Example: x = 200 becomes -75, while x = 300 is left alone.
        if (transform.eulerAngles.x < _minAngleX || (transform.eulerAngles.x > 180f && transform.eulerAngles.x < _minAngleX + 360))
        {
            transform.eulerAngles = new Vector3(_minAngleX, transform.eulerAngles.y, 0);
        }
        // Each axis is clamped on its own, so an overshoot past a corner is fixed on both x and z.
        if(transform.position.y < _minPosY)
        {
            transform.position = new Vector3(transform.position.x, _minPosY, transform.position.z);
        }
        if (transform.position.y > _maxPosY)
        {
            transform.position = new Vector3(transform.position.x, _maxPosY, transform.position.z);
        }
        if(transform.position.x < _bordPosMinX)
        {
            transform.position = new Vector3(_bordPosMinX, transform.position.y, transform.position.z);
        }
        if(transform.position.x > _bordPosMaxX)
        {
            transform.position = new Vector3(_bordPosMaxX, transform.position.y, transform.position.z);
        }
        if (transform.position.z < _bordPosMinZ)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, _bordPosMinZ);
        }
        if (transform.position.z > _bordPosMaxZ)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, _bordPosMaxZ);
        }

    }
}
