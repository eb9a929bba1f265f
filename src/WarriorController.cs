using UnityEngine;

/// <summary>
/// The IWarriorActionIntarface of the seven foot types. It steers and turns the unit and keeps the
/// attack, block and death state; the damage itself is dealt by Unit (DamageDeal or its weapons).
/// </summary>
public class WarriorController : MonoBehaviour, IWarriorActionIntarface
{
    [SerializeField]
    private GameObject _target;
    [SerializeField]
    private WarriorAnimationDemo.Warrior _warrior = WarriorAnimationDemo.Warrior.Knight;
    [SerializeField]
    private float _moveSpeed = 3;
    /// <summary>
    /// Degrees per second.
    /// </summary>
    [SerializeField]
    private float _rotationSpeed = 360;
    /// <summary>
    /// Seconds an attack lasts; no other attack starts before it ends.
    /// </summary>
    [SerializeField]
    private float _attackTime = 1;

    private float _attackEnd;
    private bool _isBlocking;
    private bool _isDead;

    /// <summary>
    /// A different target tells the IOnTargetChanged of this object (Unit) the old and new target
    /// units; null stands for no target or a target without a Unit.
    /// </summary>
    public GameObject Target
    {
        get { return _target; }
        set
        {
            if (ReferenceEquals(_target, value)) { return; }
            GameObject old = _target;
            _target = value;
            var listener = GetComponent<IOnTargetChanged>();
            if (listener != null) { listener.OnTargetChanged(UnitOf(old), UnitOf(value)); }
        }
    }
    public WarriorAnimationDemo.Warrior WarriorType { get { return _warrior; } set { _warrior = value; } }

    private static Unit UnitOf(GameObject obj)
    {
        return obj != null ? obj.GetComponent<Unit>() : null;
    }

    /// <summary>
    /// Moves by world (x = h, z = v) at _moveSpeed per unit of input, as Cannon's steering reads the
    /// axes, and turns towards the target while targeting, else towards the move direction.
    /// </summary>
    public void Execute(float v, float h, float dv, float dh, bool targetingState, bool autopathState)
    {
        if (_isDead) { return; }

        var move = new Vector3(h, 0, v);
        if (targetingState && _target != null)
        {
            TurnTo(_target.transform.position - transform.position);
        }
        else if (h != 0 || v != 0)
        {
            TurnTo(move);
        }

        if (!_isBlocking)
        {
            transform.position = transform.position + move * (_moveSpeed * Time.deltaTime);
        }
    }

    private void TurnTo(Vector3 direction)
    {
        if (direction.x == 0 && direction.z == 0) { return; }
        float yaw = Quaternion.LookRotation(new Vector3(direction.x, 0, direction.z)).eulerAngles.y;
        transform.eulerAngles = Vector3.up * Mathf.MoveTowardsAngle(transform.eulerAngles.y, yaw, _rotationSpeed * Time.deltaTime);
    }

    private bool StartAttack(string clip)
    {
        if (_isDead || Time.time < _attackEnd) { return false; }

        _attackEnd = Time.time + _attackTime;
        Play(clip);
        return true;
    }

    private void Play(string clip)
    {
        var animation = GetComponent<Animation>();
        if (animation) { animation.Play(clip); }
    }

    public void LateExecute() { }
    public void FixedExecute(float h, float v) { }

    public void UnitUnSheathWeapon() { }
    public void UnitStand() { }
    public void UnitJump() { }
    /// <summary>
    /// Unit passes its block input every frame; a blocking unit turns but does not move.
    /// </summary>
    public void UnitBlockMode(bool state) { _isBlocking = state && !_isDead; }
    public void UnitBlockMode2(bool state) { }
    public void UnitTargetMode(bool state) { }
    public void UnitBlockHit() { }
    public void UnitBlockBreak() { }
    public void UnitDash(string type) { }
    public bool UnitAttackChiin() { return StartAttack("Attack"); }
    public void UnitReload() { }
    public bool UnitRangeAttack() { return StartAttack("RangeAttack"); }
    public bool UnitRangeAttack2() { return false; }
    public bool UnitMoveAttack() { return StartAttack("MoveAttack"); }
    public bool UnitMoveAttack2() { return false; }
    public bool UnitSpecialAttack() { return StartAttack("SpecialAttack"); }

    /// <summary>
    /// Unit repeats this every frame while the body lies; it acts only once.
    /// </summary>
    public void UnitDeath()
    {
        if (!_isDead) { _isDead = true; _isBlocking = false; Play("Dead"); }
    }

    public void UnitSeatchWeapon() { }
    public void UnitRevive() { }
}
