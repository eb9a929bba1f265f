/*
 * Moves and turns the global camera from four CnControls virtual axes, then clamps it with
 * CheckBoards.
 */
using UnityEngine;
using CnControls;

public class JoysitckCameraController : GlobalCameraController
{
    [SerializeField]
    private float _cameraSpeed;
    [SerializeField]
    private float _rotationSpeed;

    private void Update()
    {
        float moveHorizontal = CnInputManager.GetAxis("MoveHorizontal");
        float moveVertical = CnInputManager.GetAxis("MoveVertical");
        float lookHorizontal = CnInputManager.GetAxis("LookHorizontal");
        // Negated so that pushing the look stick up lowers eulerAngles.x, which tilts the camera
        // up.
        float lookVertical = -CnInputManager.GetAxis("LookVertical");

        // The step length is axis times speed times deltaTime along the camera's forward, and
        // MoveTowards caps a forward step at one unit per frame. Example: 0.5 x 10 x 0.02 gives
        // 0.1.
        gameObject.transform.position += Vector3.MoveTowards(Vector3.zero, gameObject.transform.forward,
            moveVertical * _cameraSpeed * Time.deltaTime);
        gameObject.transform.position += Vector3.MoveTowards(Vector3.zero, gameObject.transform.right,
            moveHorizontal * _cameraSpeed * Time.deltaTime);

        gameObject.transform.eulerAngles += new Vector3(lookVertical * _rotationSpeed * Time.deltaTime,
            lookHorizontal * _rotationSpeed * Time.deltaTime, 0);

        CheckBoards();
    }
}
