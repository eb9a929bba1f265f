/*
 * Drives one user-controlled Unit. Assigning Unit installs user move and attack modules, marks the
 * unit IsUser and aims the follow camera at it. The three Unity update hooks forward to the unit's
 * Execute, LateExecute and FixedExecute.
 */
using UnityEngine;
using WarriorAnimationDemo;

public class PlayerController : MonoBehaviour 
{
    [SerializeField]
    private Unit _unit;
    [SerializeField]
    private SmoothFollow _camera;

    public Unit Unit
    {
        get
        {
            return _unit;
        }
        set
        {
           // Needs a non-null unit and _camera, so Camera must be set first.
           _unit = value;
            _unit.MoveModule = new UserMoveControllerModule();
            _unit.AttackModule = new UserControllerAttackModule();
            _unit.IsUser = true;
            _camera.target = _unit.transform;
        }
    }

    public SmoothFollow Camera{
        get{
            return _camera;
        }
        set
        {
            _camera = value;
        }
    }

    void Start () 
    {
        // A unit placed in the Inspector is taken over only when a camera is set too.
        if (_unit && _camera)
        {
            Unit = _unit;
        }
    }

    void Update () 
    {
        if (_unit)
        {
            _unit.Execute();
        }
    }

    void LateUpdate()
    {
        if (_unit)
        {
            _unit.LateExecute();
        }
    }

    void FixedUpdate()
    {
        if (_unit)
        {
            _unit.FixedExecute();
        }
    }
}
