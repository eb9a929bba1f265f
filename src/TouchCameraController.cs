/*
 * Moves the global camera from touch input: one finger pans over the ground plane, a two-finger
 * pinch moves along the view direction, and CheckBoards then clamps the result. _prevDist carries
 * the pinch distance between frames and is reset whenever exactly two fingers are not down.
 */
using UnityEngine;
using UnityEngine.UI;

public class TouchCameraController : GlobalCameraController
{
    [SerializeField]
    private float _cameraSpeed;
    [SerializeField]
    private float _rotationSpeed;

    [SerializeField]
    private Text _debug;
    [SerializeField]
    private bool _debugMode;
    [SerializeField]
    private bool _inversion;

    private float _prevDist;


    [SerializeField]
    private float _minSense = 100f;
    [SerializeField]
    private float _axisSensetivy = 8;

    private void Update()
    {

        int inverse = 1;
        // Inversion flips only the pan direction.
        if (_inversion) inverse = -1;

        if (Input.touches.Length == 1)
        {

            Touch touch = Input.GetTouch(0);

            _prevDist = 0;

            if (touch.phase == TouchPhase.Moved)
            {
                // The swipe delta is scaled far past any step, so MoveTowards returns a vector of
                // length _cameraSpeed x deltaTime in the swipe's direction. The negative step
                // moves the camera against the swipe on world X and Z unless inversion is on.
                transform.position += Vector3.MoveTowards(Vector3.zero,
                    new Vector3(touch.deltaPosition.x, 0, touch.deltaPosition.y) * 9999999f
                    , -_cameraSpeed * Time.deltaTime * inverse);
            }

            if (_debug && _debugMode)
            {
                _debug.text = "Touch count = 1:\nPhase : " + touch.phase + "Touch delta : " + touch.deltaPosition;
            }
        }
        else if (Input.touches.Length == 2)
        {
            Touch touch1 = Input.GetTouch(0);
            Touch touch2 = Input.GetTouch(1);

            // Distance in screen pixels between the two fingers.
            float dist = Vector2.Distance(touch1.position, touch2.position);

            // Zero marks the first two-finger frame, which only records the distance.
            if (_prevDist != 0)
            {
                // The change is measured per frame. Example: prev 300 and now 420 gives +120 >
                // 100, so one step forward; pinches slower than _minSense per frame do not move
                // the camera.
                if (dist - _prevDist > _minSense)
                {
                    transform.position += Vector3.MoveTowards(Vector3.zero,
                        transform.forward * 9999999f, _cameraSpeed * Time.deltaTime);
                }
                else if (dist - _prevDist < -_minSense)
                {
                    transform.position -= Vector3.MoveTowards(Vector3.zero,
                        transform.forward * 9999999f, _cameraSpeed * Time.deltaTime);
                }
            }
            _prevDist = dist;

            if (_debug && _debugMode)
            {
                _debug.text = "Touch count = 2:\nPhase 1 : " + touch1.phase + "Touch delta 1 : " + touch1.deltaPosition +
                "Phase 2 : " + touch2.phase + "Touch delta 2 : " + touch2.deltaPosition;
            }
        }
        else
        {
            _prevDist = 0;
        }
        
        CheckBoards();
    }
}
