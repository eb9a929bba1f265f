/*
 * Supplies the per-frame input sources a Unit reads, plus two siege warriors and a timed
 * projectile. Each move or attack module refills its protected fields in Execute, and Unit then
 * reads them through the properties. The user variants read CnControls input, and the other
 * variants clear their values each frame. Cannon and Catapult implement the warrior interface by
 * turning toward their target, moving on input and firing only from UnitRangeAttack, so in Unit
 * only the third attack slot makes them shoot.
 */
using UnityEngine;

#region Move Modules
/// <summary>
/// Unit calls Execute once per frame before reading any property, and the values hold until the
/// next Execute.
/// </summary>
public abstract class MoveModule
{
    protected float _horizontal;
    protected float _vertical;
    protected float _dHorizontal;
    protected float _dVertical;
    protected bool _jump;
    protected bool _autoFindPath;

    public abstract void Execute();

    public virtual float Horizontal { get { return _horizontal; }}
    public virtual float Vertical { get { return _vertical; } }
    public virtual float DashHorizontal { get { return _dHorizontal; } }
    public virtual float DashVertical { get { return _dVertical; } }
    public virtual bool Jump { get { return _jump; } }
    /// <summary>
    /// Not virtual, and no module in this file assigns it, so it reads false for all of them.
    /// </summary>
    public bool AutoFindPath { get { return _autoFindPath; } }
}

public class UserMoveControllerModule : MoveModule
{
    public override void Execute()
    {
        // Clearing everything first keeps the dash values and the jump flag at zero, since only
        // the two axes are read back.
        _horizontal = _vertical = _dHorizontal = _dVertical = 0;
        _jump = false;

        _horizontal = CnControls.CnInputManager.GetAxis("UnitHorizontal");
        _vertical = CnControls.CnInputManager.GetAxis("UnitVertical");
    }
}
/// <summary>
/// Clears its movement every frame, so on its own it gives no movement input.
/// </summary>
public class MoveControllerModule : MoveModule
{
    public override void Execute()
    {
        _horizontal = _vertical = _dHorizontal = _dVertical = 0;
    }
}
#endregion

#region Attack Modules
/// <summary>
/// Each attack value is 1 on a frame when its trigger fires and 0 otherwise, and Unit compares it
/// with exactly 1. Target is a latched toggle that Execute does not reset.
/// </summary>
public abstract class AttackModule
{
    protected float _attack1;
    protected float _attack2;
    protected float _attack3;
    protected float _attack4;
    protected bool _block;
    protected bool _target;

    public abstract void Execute();

    public virtual float Attack1 { get { return _attack1; } }
    public virtual float Attack2 { get { return _attack2; } }
    public virtual float Attack3 { get { return _attack3; } }
    public virtual float Attack4 { get { return _attack4; } }
    public virtual bool Block { get { return _block; } }
    public virtual bool Target { get { return _target; } set { _target = value; } }
}

public class UserControllerAttackModule : AttackModule
{
    public override void Execute()
    {
        // Clearing first limits each button-down to a single frame's attack.
        _attack1 = _attack2 = _attack3 = _attack4 = 0;
        if (CnControls.CnInputManager.GetButtonDown("A1")) { _attack1 = 1; }
        // Button A2 drives the third slot, which Unit handles as its range attack, and RA drives
        // the second slot, its move attack.
        if (CnControls.CnInputManager.GetButtonDown("A2")) { _attack3 = 1; }
        if (CnControls.CnInputManager.GetButtonDown("RA")) { _attack2 = 1; }
        if (CnControls.CnInputManager.GetButtonDown("PU")) { _attack4 = 1; }
        // Each press flips targeting mode on or off.
        if (CnControls.CnInputManager.GetButtonDown("Target")) { _target = !_target; }
    }
}

public class AIControllerAttackModule : AttackModule
{
    public override void Execute()
    {
        // Only the attack values are cleared. The block and target flags keep whatever they were
        // last set to.
        _attack1 = _attack2 = _attack3 = _attack4 = 0;
    }
}
#endregion

#region Weapon
public class Cannon : MonoBehaviour, IWarriorActionIntarface
{
    [SerializeField]
    private GameObject _target;
    [SerializeField]
    private GameObject _ballSpawnPoint;
    [SerializeField]
    private GameObject _ballPrefab;
    [SerializeField]
    private float _reloadTime = 4;
    [SerializeField]
    private float _power = 5;

    [SerializeField]
    private AudioClip _boomClip;

    [SerializeField]
    private WarriorAnimationDemo.Warrior _warrior = WarriorAnimationDemo.Warrior.Cannon;
    [SerializeField, Range(2,40)]
    private float _roatationSpeed = 8;
    [SerializeField]
    private float _moveSpeed = 3;


    /// <summary>
    /// The reload timer gates UnitRangeAttack. A shot clears _isReloaded, and Execute counts the
    /// timer back up.
    /// </summary>
    private float _realodTimer;
    private bool _isReloaded;
    private bool _isDead;

    public GameObject Target { get { return _target; } set { _target = value; } }
    public WarriorAnimationDemo.Warrior WarriorType { get { return _warrior; } set { _warrior = value; } }
    
    public void Execute(float v, float h, float dv, float dh, bool targetingState, bool autopathState)
    {
        // The timer runs only while the cannon is unloaded and alive. With the default of 4
        // seconds, the next shot is ready about 4 s after the last one.
        if (!_isReloaded && !_isDead)
        {
            if (_realodTimer < _reloadTime) { _realodTimer += Time.deltaTime; }
            else { _realodTimer = 0; _isReloaded = true; }
        }

        if (_target != null)
        {
            RotateControl();
            MoveToTarget(v, h);
        }
    }
    private void MoveToTarget(float v, float h)
    {
        // The test is on the sum of the inputs, so v = 0.5 with h = -0.5 sums to 0 and causes no
        // movement.
        if (v + h >= 0.5f || v + h <= -0.5f)
        {

            var targetParam = new Vector2(h, v);
            var myPos = new Vector2(transform.position.x, transform.position.z);
            float yPos = transform.position.y;
            // The step is capped at _moveSpeed * deltaTime. With the default of 3 and a 60 fps
            // frame, that is 0.05 units per frame.
            Vector2 direction = Vector2.MoveTowards(myPos, targetParam * 1000000f, _moveSpeed * Time.deltaTime);
            transform.position = new Vector3(direction.x, yPos, direction.y);
        }
    }

    private void RotateControl()
    {
        Quaternion targEuler = Quaternion.LookRotation(Target.transform.position - new Vector3(transform.position.x, 0, transform.position.z));
        // Only yaw is applied, and the turn limit is speed squared times deltaTime. The default of
        // 8 allows 64 degrees per second.
        transform.eulerAngles = Vector3.up * Mathf.MoveTowardsAngle(transform.eulerAngles.y,
                                                                    targEuler.eulerAngles.y, _roatationSpeed*Time.deltaTime * _roatationSpeed);
    }

    public void LateExecute() { }
    public void FixedExecute(float h, float v) { }

    public void UnitUnSheathWeapon() { }
    public void UnitStand() { }
    public void UnitJump() { }
    public void UnitBlockMode(bool state) { }
    public void UnitBlockMode2(bool state) { }
    public void UnitTargetMode(bool state) { }
    public void UnitBlockHit() { }
    public void UnitBlockBreak() { }
    public void UnitDash(string type) { }
    public bool UnitAttackChiin() { return false; }
    public void UnitReload() { }

    public bool UnitRangeAttack()
    {
        if (_isReloaded && !_isDead && Target)
        {
            GameObject ball = Instantiate(_ballPrefab);
            ball.transform.position = _ballSpawnPoint.transform.position;
            // The ball's Weapon is bound to the owning Unit and carries its current damage,
            // including any boost.
            ball.GetComponent<Weapon>().Init(GetComponent<Unit>());

            ball.GetComponent<Weapon>().NewAttack(1, GetComponent<Unit>().Damage);

            // A negative max distance makes MoveTowards step away, so the velocity has length
            // _power and points opposite the vector from the spawn point to the first grandchild.
            ball.GetComponent<Rigidbody>().velocity = Vector3.MoveTowards(Vector3.zero,
                                            transform.GetChild(0).GetChild(0).position - _ballSpawnPoint.transform.position, -_power);

            GetComponent<Animation>().Play("Attack");
            ServiceManager.GetInstance().GetService<AudioService>().PlaySound(true, gameObject.GetInstanceID() + _boomClip.name, false, _boomClip, transform.position);

            _isReloaded = false;
            return true;
        }
        return false;
    }
    public bool UnitRangeAttack2() { return false; }

    public bool UnitMoveAttack() { return false; }
    public bool UnitMoveAttack2() { return false; }

    public bool UnitSpecialAttack() { return false; }
    /// <summary>
    /// Unit calls this on every frame of its corpse wait, so the flag keeps the animation from
    /// restarting.
    /// </summary>
    public void UnitDeath()
    {
        if (!_isDead) { GetComponent<Animation>().Play("Dead"); _isDead = true; }
    }

    public void UnitSeatchWeapon() { }
    public void UnitRevive() { }
}

/// <summary>
/// Firing is handed to CatapultAction, which Start binds to this object's Unit.
/// </summary>
public class Catapult : MonoBehaviour, IWarriorActionIntarface
{
    [SerializeField]
    private GameObject _target;
    [SerializeField]
    private CatapultAction _catapult;
    private Unit _unit;
    private bool _dead;

    [SerializeField]
    private WarriorAnimationDemo.Warrior _warrior = WarriorAnimationDemo.Warrior.Catapult;
    [SerializeField, Range(3, 40)]
    private float _rotationSpeed = 8;
    [SerializeField]
    private float _moveSpeed = 5;

    public GameObject Target { get { return _target; } set { _target = value; } }
    public WarriorAnimationDemo.Warrior WarriorType { get { return _warrior; } set { _warrior = value; } }
    
    void Start()
    {
        _unit = GetComponent<Unit>();
        _catapult.Init(_unit);
    }

    public void Execute(float v, float h, float dv, float dh, bool targetingState, bool autopathState)
    {
        // Nothing runs once the Unit is dead. While it lives, CatapultAction runs every frame even
        // without a target.
        if (_unit.IsAlive)
        {
            _catapult.Execute();

            if (_target)
            {
                MoveToTarget(v, h);
                RotateControl();
            }
        }
    }

    private void MoveToTarget(float v, float h)
    {
        if (v + h >= 0.5f || v + h <= -0.5f)
        {

            var targetParam = new Vector2(h, v);
            var myPos = new Vector2(transform.position.x, transform.position.z);
            float yPos = transform.position.y;
            Vector2 direction = Vector2.MoveTowards(myPos, targetParam * 1000000f, _moveSpeed * Time.deltaTime);
            transform.position = new Vector3(direction.x, yPos, direction.y);
        }
    }

    private void RotateControl()
    {
        Quaternion targEuler = Quaternion.LookRotation(Target.transform.position - new Vector3(transform.position.x, 0, transform.position.z));
        transform.eulerAngles = Vector3.up * Mathf.MoveTowardsAngle(transform.eulerAngles.y,
                                                                    targEuler.eulerAngles.y, _rotationSpeed * Time.deltaTime * _rotationSpeed);
    }

    public void LateExecute() { }
    public void FixedExecute(float h, float v) { }

    #region Rest
    public void UnitUnSheathWeapon() { }
    public void UnitStand() { }
    public void UnitJump() { }
    public void UnitBlockMode(bool state) { }
    public void UnitBlockMode2(bool state) { }
    public void UnitTargetMode(bool state) { }
    public void UnitBlockHit() { }
    public void UnitBlockBreak() { }
    public void UnitDash(string type) { }
    public bool UnitAttackChiin() { return false; }
    public void UnitReload() { }

    public bool UnitRangeAttack()
    {
        // Whether an attack starts depends only on CatapultAction.TryAttack.
        return _catapult.TryAttack();
    }

    public bool UnitRangeAttack2() { return false; }
    public bool UnitMoveAttack() { return false; }
    public bool UnitMoveAttack2() { return false; }
    public bool UnitSpecialAttack() { return false; }
    public void UnitDeath()
    {
        if (!_dead) { GetComponent<Animation>().Play("Dead"); _dead = true; }
    }

    public void UnitSeatchWeapon() { }
    public void UnitRevive() { }
    #endregion
}


public class Ball : MonoBehaviour
{
    [SerializeField]
    private float _lifeTime = 6;

    void Start()
    {
        // The ball object is destroyed _lifeTime seconds after it starts, 6 by default, whether or
        // not it has hit anything.
        Destroy(gameObject, _lifeTime);
    }
}

#endregion
