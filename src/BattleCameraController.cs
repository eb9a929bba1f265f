/*
 * Switches the battle view between a free global camera with its panel and a SmoothFollow camera
 * on one user unit with the unit panel. Clicking a unit whose UserName contains User, or in Duel
 * mode the first child of the AI controller, hands that unit to PlayerController. Leaving unit
 * view hands a living unit back to AIUnitController. The global camera's position and rotation are
 * saved on entering unit view and restored on leaving it.
 */
using UnityEngine;
using WarriorAnimationDemo;

public class BattleCameraController : MonoBehaviour, IOnTargetDead
{
    [SerializeField]
    private GameObject _globalControlPanel;
    [SerializeField]
    private GameObject _unitControlPanel;

    [SerializeField]
    private SmoothFollow _camera1;

    [SerializeField]
    private GlobalCameraController _camera2;
    [SerializeField]
    private PlayerController _playerController;
    [SerializeField]
    private AIUnitController _aiUnitController;

    [SerializeField]
    private float _angle = 30f;
    [SerializeField]
    private LayerMask _mask;
    [SerializeField]
    private GameMode _mode;

    private Vector3 _lastPosition;
    private Vector3 _lastRotate;

    /// <summary>
    /// True while a unit is followed; blocks click selection.
    /// </summary>
    private bool _playerControl = false;
    
    void Start()
    {
        // Entering and then at once leaving unit view saves the current transform as the restore
        // point and ends in global view with the right panel shown.
        OnUnitChoised();
        OnUnitUnchoised();
        switch(_mode)
        {
            case GameMode.Duel:
            {
                if(_aiUnitController.transform.childCount > 0)
                {

                    // Only the first child is tried; if it holds no living Unit the scene stays in
                    // global view.
                    Unit unit = _aiUnitController.transform.GetChild(0).gameObject.GetComponent<Unit>();
                    if (unit != null&& unit.IsAlive)
                    {
                        ChooseUnit(unit);
                    }
                }
            }
            break;
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Mouse0) && !_playerControl)
        {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // Casts a ray from the click into the scene, up to 100 units, on _mask layers.
            if (Physics.Raycast(ray, out hit, 100f, _mask))
            {
                Unit unit = hit.collider.gameObject.GetComponent<Unit>();
                if (unit && unit.UserName.Contains("User"))
                {
                    ChooseUnit(unit);
                }
            }
        }
    }

    private void ChooseUnit(Unit unit)
    {

        // The camera is assigned before the unit because the Unit setter points _camera.target at
        // the unit's transform.
        _playerController.Camera = _camera1;
        _playerController.Unit = unit;
        OnUnitChoised();
    }

    public void OnUnitChoised()
    {
        // Saved before the pitch is forced to _angle with zero yaw.
        _lastPosition = transform.position;
        _lastRotate = transform.eulerAngles;
        _camera1.enabled = true;
        _camera2.enabled = false;
        transform.eulerAngles = new Vector3(_angle, 0f, 0f);
        _globalControlPanel.SetActive(false);
        _unitControlPanel.SetActive(true);
        _playerControl = true;
    }

    public void OnUnitUnchoised()
    {
        _camera1.enabled = false;
        _camera2.enabled = true;
        // AddUnit gives a living unit AI modules and sets IsUser false, so the AI Update keeps it
        // in its roster.
        ResetUnit();
        _globalControlPanel.SetActive(true);
        _unitControlPanel.SetActive(false);
        transform.position = _lastPosition;
        transform.eulerAngles = _lastRotate;
        _playerControl = false;
    }

    private void ResetUnit()
    {
        Unit unit = _playerController.Unit;
        if (unit && unit.IsAlive)
        {
            _aiUnitController.AddUnit(unit);
        }
    }

    /// <summary>
    /// Any target-dead notification returns the view to the global camera.
    /// </summary>
    public void OnTargetDead()
    {
        OnUnitUnchoised();
    }
}
