/*
 * Runs one combat unit each frame. An outside caller invokes Execute, LateExecute and
 * FixedExecute, which read a move module and an attack module and pass their values to the
 * IWarriorActionIntarface component on the same object. Attacks go through the attached Weapon
 * objects, or, with no weapon, through DamageDeal, which checks distance and facing before calling
 * DamageTake on the target's Unit. Current HP and damage are kept apart from their base values,
 * and each change to them is pushed to the registered IOnHeroStatsChanged listeners. A dead unit
 * stops acting, and DeadCheck removes its object after two timed stages.
 */
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;

[RequireComponent(typeof(IWarriorActionIntarface))]
public class Unit : MonoBehaviour, IOnTargetChanged {

    /// <summary>
    /// Attack reach in world units, compared with the target distance in DamageDeal, which uses the
    /// Skill2MP and Skill3MP values for skills 2 and 3. Products and sums fold at compile time:
    /// 1.4f * 5f gives 7, and 8f + 22f + 6.8f gives 36.8.
    /// </summary>
    public const float WeaponRangeTwoHand = 4f;
    public const float WeaponRangeTwoHandSkill2MP = 9.2f;
    public const float WeaponRangeSwordsman = 2.8f;
    public const float WeaponRangeSwordsmanSkill2MP = 1.4f * 5f;
    public const float WeaponRangeCrossbow = 2.2f;
    public const float WeaponRangeCrossbowSkill2MP = 2.2f * 4f;
    public const float WeaponRangeCrossbowSkill3MP = 5f + 15f + 2f;
    public const float WeaponRangeKnight = 2.5f;
    public const float WeaponRangeKnightSkill2MP = 2f * 5f;
    public const float WeaponRangeSpearman = 3f;
    public const float WeaponRangeSpearmanSkill2MP = 1.8f * 5.5f;
    public const float WeaponRangeArcher = 1.6f;
    public const float WeaponRangeArcherSkill2MP = 2f * 4f;
    public const float WeaponRangeArcherSkill3MP = 8f + 22f + 6.8f;
    public const float WeaponRangeHammer = 3.2f;
    public const float WeaponRangeHammerSkill2MP = 8.64f;
    public const float WeaponCannonRangeAttack1 = 5f * 10f;
    public const float WeaponCannonRangeAttack2MP = 5f * 10f;
    public const float WeaponCatapultRangeAttack1 = 5f * 13f;
    public const float WeaponCatapultRangeAttack2MP = 5f * 13f;

    [SerializeField]
    private float _hp = 500f;
    [SerializeField]
    private float _damage = 50f;
    [SerializeField]
    private float _deadTime = 3f;

    [SerializeField]
    private bool _isUser;
    /// <summary>
    /// Only DamageTake sets this to false. Once it is false the unit takes no more damage, Execute
    /// stops driving the warrior, and DeadCheck starts its countdown.
    /// </summary>
    private bool _isAlive = true;

    [SerializeField]
    private string _userName = "default";

    [SerializeField]
    private Weapon _weapon;
    [SerializeField]
    private Weapon _leftWeapon;
    [SerializeField]
    private bool _isSilenced;

    [SerializeField]
    private AudioClip _hitAudio;
    [SerializeField]
    private AudioClip _deathAudio;
    [SerializeField]
    private AudioClip _bowSound;
    private float _deadTimer;
    /// <summary>
    /// Stays 0 while alive, becomes 1 at death and 2 after the first wait. DeadCheck advances it.
    /// </summary>
    private int _deadStage;

    [SerializeField]
    private float[] skillMulteple = { 1, 2, 2.5f };

    /// <summary>
    /// These are the live values, separate from the _hp and _damage bases. Hits lower the current
    /// HP, and the fourth attack raises the current damage.
    /// </summary>
    private float _currentHp;
    private float _currentDamage;

    [SerializeField]
    private float _targetCheckTime = 1f;
    /// <summary>
    /// Counts up to _targetCheckTime between target re-queries in TargetCheck.
    /// </summary>
    private float _targetCheckTimer;
    private bool _isTargetDead;
    
    [SerializeField]
    private Projector _projector;
    [SerializeField]
    private GameObject _startPoint;

    private MoveModule _moveModule;
    private AttackModule _attackModule;
    private IWarriorActionIntarface _warrior;

    public IWarriorActionIntarface Warrior { get { return _warrior; } }
    public string UserName
    {
        get { return _userName; }
        set { _userName = value; }
    }
    public bool IsAlive { get { return _isAlive; } }
    public bool IsUser
    {
        get { return _isUser; }
        set { _isUser = value; }
    }
    public float BaseDamage
    {
        get { return _damage; }
        // Writing the base also resets current damage to it, which drops any boost from the fourth
        // attack, and notifies listeners.
        set
        {
            _damage = value;
            Damage = _damage;
        }
    }
    public float BasedHP
    {
        get { return _hp; }
        set
        {
            _hp = value;
            HP = _hp;
        }
    }

    public float HP
    {
        get { return _currentHp; }
        // Every write, including the clamp to 0 in DamageTake, is sent to listeners at once.
        set
        {
            _currentHp = value;

            NotifyHp();
        }
    }
    public float Damage
    {
        get { return _currentDamage; }
        set
        {
            _currentDamage = value;

            NotifyDamage();
        }
    }

    public void NotifyDamage()
    {
        foreach (var h in _statsListeners)
        {
            h.OnDamageChanged(_currentDamage);
        }
    }
    /// <summary>
    /// Sends current HP with the base as the maximum, for example (350, 500) after a default unit
    /// takes 150 damage.
    /// </summary>
    public void NotifyHp()
    {
        foreach(var h in _statsListeners)
        {
            h.OnHpChanged(_currentHp, _hp);
        }
    }

    private readonly System.Collections.Generic.List<IOnHeroStatsChanged> _statsListeners = new System.Collections.Generic.List<IOnHeroStatsChanged>();
    /// <summary>
    /// Null is ignored. A new listener gets the HP pair at once, so it does not wait for the next
    /// change, but it first hears damage only on the next damage change. A listener added twice is
    /// notified twice.
    /// </summary>
    public void AddStatsListener(IOnHeroStatsChanged statsListener)
    {
        if (statsListener != null)
        {
            _statsListeners.Add(statsListener);
            statsListener.OnHpChanged(HP, BasedHP);
        }
    }
    /// <summary>
    /// Removes one occurrence only.
    /// </summary>
    public void RemoveStatsListener(IOnHeroStatsChanged statsListener)
    {
        if (_statsListeners.Contains(statsListener)) { _statsListeners.Remove(statsListener); }
    }
    /// <summary>
    /// Called at this unit's death, and from OnTargetChanged when a user unit stops targeting this
    /// one.
    /// </summary>
    public void RemoveAllStatsListeners()
    {
        _statsListeners.Clear();
    }
    
    private void Start()
    {
        // The fields are written directly, so no listener is notified of these starting values.
        _currentDamage = _damage;
        _currentHp = _hp;

        // Cached only here. Every later method that uses _warrior relies on Start having run.
        _warrior = GetComponent<IWarriorActionIntarface>();

        if (_weapon)
        {
            _weapon.Init(this);
        }
        if (_leftWeapon)
        {
            _leftWeapon.Init(this);
        }
        // Only user units get modules here. For any other unit, Execute, LateExecute and
        // FixedExecute return at once until both modules are assigned through the properties
        // below.
        if (_isUser)
        {
            _moveModule = new UserMoveControllerModule();
            _attackModule = new UserControllerAttackModule();
        }

        // A root-level unit has no spawn to take the projector's material from.
        if (_projector != null && transform.parent != null && transform.parent.GetComponent<SpawnUnits>())
        {
            _projector.material = transform.parent.GetComponent<SpawnUnits>().CurrentProjector;
        }
    }

    public MoveModule MoveModule
    {
        get { return _moveModule; }
        set { _moveModule = value; }
    }

    public AttackModule AttackModule
    {
        get { return _attackModule; }
        set { _attackModule = value; }
    }

    /// <summary>
    /// HP may go negative on the hit, then gets clamped to 0 below. Death runs once, on the hit that
    /// leaves HP at or below 0; a unit that is already dead takes no more hits. noSound mutes only
    /// the hit sound, never the death sound.
    /// </summary>
    public void DamageTake(float damage, bool noSound)
    {
        if (!_isAlive) { return; }
        HP -= damage;
        // The UI is told about every hit, including the one that kills.
        if (GameUIController.Instance != null) { GameUIController.Instance.OnDamageTaken(_startPoint, damage); }

        if (HP <= 0)
        {
            HP = 0;

            _isAlive = false;
            _warrior.UnitDeath();
            // A drag of 100 nearly stops the body, and setting isTrigger stops the collider from
            // blocking other colliders.
            GetComponent<Rigidbody>().drag = 100;
            GetComponent<Collider>().isTrigger = true;

            if (!_isSilenced)
            {
                ServiceManager.GetInstance().GetService<AudioService>().
                                                                PlaySound(true, gameObject.GetInstanceID() + _deathAudio.name,
                                                                          false, _deathAudio, transform.position);
            }
            // The NavMeshAgent is optional. Disabling it stops it from steering the corpse.
            var agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
            if (agent)
            {
                agent.enabled = false;
            }

            // Starts the corpse sequence in DeadCheck.
            _deadStage = 1;

            // This runs after HP = 0 has been sent, so listeners see the final value before they
            // are dropped.
            RemoveAllStatsListeners();

            return;
        }

        if (!_isSilenced && !noSound)
        {
            ServiceManager.GetInstance().GetService<AudioService>().
                                                            PlaySound(true, gameObject.GetInstanceID() + _hitAudio.name, 
                                                                      false, _hitAudio, transform.position);
        }
    }

    /// <summary>
    /// Hit check used only when the unit has no Weapon. It picks the reach for the warrior type and
    /// skill, then damages the target only if the target has a Unit, is within reach and lies in
    /// front.
    /// </summary>
    private void DamageDeal(float damage, byte skillNumber)
    {
        if (_warrior.Target != null)
        {
            // Types not listed, such as Cannon and Catapult, keep all three ranges at 0. Only
            // Crossbow and Archer set a third range, so skill 3 from any other type reaches only a
            // target at distance 0.
            float range = 0;
            float range2 = 0;
            float range3 = 0;

            switch (_warrior.WarriorType)
            {
                case WarriorAnimationDemo.Warrior.Crossbow:
                    range = WeaponRangeCrossbow;
                    range2 = WeaponRangeCrossbowSkill2MP;
                    range3 = WeaponRangeCrossbowSkill3MP;
                    break;
                case WarriorAnimationDemo.Warrior.Knight:
                    range = WeaponRangeKnight;
                    range2 = WeaponRangeKnightSkill2MP;
                    break;
                case WarriorAnimationDemo.Warrior.TwoHanded:
                    range = WeaponRangeTwoHand;
                    range2 = WeaponRangeTwoHandSkill2MP;
                    break;
                case WarriorAnimationDemo.Warrior.Swordsman:
                    range = WeaponRangeSwordsman;
                    range2 = WeaponRangeSwordsmanSkill2MP;
                    break;
                case WarriorAnimationDemo.Warrior.Archer:
                    range = WeaponRangeArcher;
                    range2 = WeaponRangeArcherSkill2MP;
                    range3 = WeaponRangeArcherSkill3MP;
                    break;
                case WarriorAnimationDemo.Warrior.Hammer:
                    range = WeaponRangeHammer;
                    range2 = WeaponRangeHammerSkill2MP;
                    break;
                case WarriorAnimationDemo.Warrior.Spearman:
                    range = WeaponRangeSpearman;
                    range2 = WeaponRangeSpearmanSkill2MP;
                    break;
            }

            bool isRange = false;
            // Skill 1 keeps the base range. Skill 3 also counts as ranged, which plays the bow
            // sound and mutes the target's hit sound. For example, a Crossbow reaches 8.8 units
            // with skill 2 and 22 with skill 3.
            switch (skillNumber)
            {
                case 2:
                    range = range2;
                    break;
                case 3:
                    range = range3;
                    isRange = true;
                    break;
            }

            var unit = _warrior.Target.GetComponent<Unit>();

            float dis = Vector3.Distance(transform.position, _warrior.Target.transform.position);
            // Both angles are in degrees. The difference (yaw 0..360 minus bearing -180..180) is
            // brought into -180..180, so the ±90 test passes whenever the target is in front.
            float angle = transform.eulerAngles.y - GetAngleBetwenObjects(gameObject, _warrior.Target.gameObject);

            // For example, yaw 350 and bearing -10 give 360, which folds to 0, so the target is
            // straight ahead and passes the test.
            if (angle > 180) angle -= 360;
            if (angle < -180) angle += 360;

            // Because the distance test uses <=, a target exactly at the reach is hit.
            if (unit && dis <= range && angle < 90 && angle > -90)
            {
                if (!_isSilenced && isRange)
                {
                    ServiceManager.GetInstance().GetService<AudioService>().
                                                                    PlaySound(true, gameObject.GetInstanceID() + _bowSound.name,
                                                                              false, _bowSound, transform.position);
                }
                unit.DamageTake(damage, isRange);
            }
        }
    }

    /// <summary>
    /// Returns the compass bearing on the XZ plane from obj1 to obj2: 0 means +Z and 90 means +X,
    /// in the range -180 to 180. For example, a target at (+1, +1) gives 45. The axis-aligned cases
    /// return early, so the acos never divides by zero unless both points coincide, and that case
    /// returns 0.
    /// </summary>
    private float GetAngleBetwenObjects(GameObject obj1, GameObject obj2)
    {
        var point1 = new Vector2(obj1.transform.position.x, obj1.transform.position.z);
        var point2 = new Vector2(obj2.transform.position.x, obj2.transform.position.z);

        float distance = Vector2.Distance(point1, point2);

        if (point1.x == point2.x)
        {
            if (point2.y > point1.y)
            {
                return 0;
            }
            return 180;
        }

        if (point1.y == point2.y)
        {
            if (point2.x > point1.x)
            {
                return 90;
            }
            return -90;
        }

        // The quadrant cases work like this. For a target at (+1, -1), dy2 is 1 over a distance of
        // √2, acos gives 45, and the result is 135. A target at (-1, +1) gives -45 and one at (-1,
        // -1) gives -135.
        if (point2.x - point1.x > 0)
        {
            if (point2.y - point1.y > 0)
            {
                float dy = point2.y - point1.y;
                return Mathf.Acos(dy / distance) * Mathf.Rad2Deg;
            }

            float dy2 = -(point2.y - point1.y);
            return 180 - Mathf.Acos(dy2 / distance) * Mathf.Rad2Deg;
        }

        if (point2.y - point1.y > 0)
        {
            float dy = point2.y - point1.y;
            return -Mathf.Acos(dy / distance) * Mathf.Rad2Deg;
        }

        float dy1 = -(point2.y - point1.y);
        return -180 + Mathf.Acos(dy1 / distance) * Mathf.Rad2Deg;
    }

    public void Execute()
    {
        // The modules run first, so every read below sees this frame's input. DeadCheck and
        // TargetCheck run even after death.
        if (_moveModule == null || _attackModule == null) { return; }

        _moveModule.Execute();
        _attackModule.Execute();

        if (_isAlive)
        {
            // In targeting mode the warrior gets a true targeting flag. Without auto pathing, the
            // vertical input is turned into a step toward the target by CalculateDirection.
            if (!_isTargetDead && _attackModule.Target)
            {
                var calcDirection = new Vector2(_moveModule.Horizontal, _moveModule.Vertical);
                if (!_moveModule.AutoFindPath) { calcDirection = CalculateDirection(this); }

                // calcDirection holds (horizontal, vertical), so its y goes in as the vertical
                // argument and its x as the horizontal one.
                _warrior.Execute(calcDirection.y, calcDirection.x,
                                        _moveModule.DashVertical, _moveModule.DashHorizontal, true, _moveModule.AutoFindPath);
            }
            else
            {
                _warrior.Execute(_moveModule.Vertical, _moveModule.Horizontal,
                                        _moveModule.DashVertical, _moveModule.DashHorizontal, false, false);
            }

            _warrior.UnitBlockMode(_attackModule.Block);
            Jump();
            Attack();

            if (_isUser)
            {
                GameUIController.Instance.OnTargetState(_attackModule.Target); 
            }
        }

        DeadCheck();
        TargetCheck();
    }

    /// <summary>
    /// Returns the XZ vector to the target, clamped to length Vertical. A target 3 along X and 4
    /// along Z with Vertical 1 gives (0.6, 0.8). No input or no target gives zero, and a negative
    /// Vertical makes MoveTowards step away from the target.
    /// </summary>
    private Vector2 CalculateDirection(Unit unit)
    {
        if (_moveModule.Vertical == 0 || !unit._warrior.Target) { return Vector2.zero; } 

        Vector2 Dir = new Vector2(unit._warrior.Target.transform.position.x - unit.gameObject.transform.position.x,
                                  unit._warrior.Target.transform.position.z - unit.gameObject.transform.position.z);

        return Vector2.MoveTowards(Vector2.zero, Dir, _moveModule.Vertical);
    }
    private Vector2 CalculateDirectionNoTarget(Unit unit)
    {
        var target = transform.GetChild(transform.childCount - 1).position;
        Vector2 Dir = new Vector2(unit.transform.position.x - target.x,
                                  unit.transform.position.z - target.z);

        return Vector2.MoveTowards(Vector2.zero, Dir, _moveModule.Vertical);
    }

    private void TargetCheck()
    {
        if (_warrior.Target)
        {
            var unit = _warrior.Target.GetComponent<Unit>();
            // A dead target is dropped at once and the re-query timer restarts. A target object
            // without a Unit is never dropped here.
            if (unit && !unit._isAlive)
            {
                _warrior.Target = null;
                _targetCheckTimer = 0;
            }
            else if (_targetCheckTimer < _targetCheckTime)
            {
                // With the default of 1 second, a living target is reconsidered about once a
                // second. It is replaced only by a living result, which may be the same unit.
                _targetCheckTimer += Time.deltaTime;
            }
            else
            {
                _targetCheckTimer = 0;
                var newtarget = TargetCapture.GetInstance().GetTarget(this);
                if (newtarget && newtarget._isAlive)
                {
                    _warrior.Target = newtarget.gameObject; _isTargetDead = false;
                }
            }
        }
        else
        {
            // With no target, the query runs every frame, and its result is taken without the
            // alive check used above.
            var newtarget = TargetCapture.GetInstance().GetTarget(this);
            if (newtarget) { _warrior.Target = newtarget.gameObject; _isTargetDead = false; }
        }
    }
    /// <summary>
    /// With the default of 3 seconds, stage 1 waits 3 s, then lowers drag to 44 and triples the
    /// wait. Stage 2 waits 9 s more and destroys the object, about 12 s after death.
    /// </summary>
    private void DeadCheck()
    {
        if (!_isAlive)
        {
            if (_deadTimer >= _deadTime)
            {
                if (_deadStage == 1)
                {
                    GetComponent<Rigidbody>().drag = 44;
                    _deadTimer = 0;
                    _deadTime *= 3;
                    _deadStage = 2;
                }
                else if (_deadStage == 2)
                {
                    Destroy(gameObject); 
                }
            }
            else
            {
                // UnitDeath is called again on every waiting frame, so warrior implementations
                // receive repeated calls.
                _warrior.UnitDeath();
                _deadTimer += Time.deltaTime;
            }

        }
    }
    private void Jump()
    {
        if (_moveModule.Jump)
        {
        }
    }

    /// <summary>
    /// Slots are checked in order from 1 to 4, and at most one is handled per frame. A slot counts
    /// only when it equals exactly 1. The warrior call decides whether the attack starts, and
    /// damage is dealt only when it returns true.
    /// </summary>
    private void Attack()
    {
        if (_attackModule.Attack1 == 1)
        {
            if (_warrior.UnitAttackChiin())
            {
                if (_weapon)
                {
                    _weapon.NewAttack(1, _currentDamage * skillMulteple[0]);
                    if (_leftWeapon)
                    {
                        _leftWeapon.NewAttack(1, _currentDamage * skillMulteple[0]);
                    }
                }
                else
                {
                    DamageDeal(_currentDamage * skillMulteple[0], 1);
                }
            }

            return;
        }
        if (_attackModule.Attack2 == 1)
        {
            if (_warrior.UnitMoveAttack())
            {
                if (_weapon)
                {
                    _weapon.NewAttack(3, _currentDamage * skillMulteple[1]);
                    if (_leftWeapon)
                    {
                        _leftWeapon.NewAttack(1, _currentDamage * skillMulteple[0]);
                    }
                }
                else
                {
                    DamageDeal(_currentDamage * skillMulteple[1], 2);
                }
            }

            return;
        }

        if (_attackModule.Attack3 == 1)
        {
            if (_warrior.UnitRangeAttack())
            {
                if (_weapon)
                {
                    _weapon.NewAttack(1, _currentDamage * skillMulteple[2]);
                    if (_leftWeapon)
                    {
                        _leftWeapon.NewAttack(1, _currentDamage * skillMulteple[0]);
                    }
                }
                else
                {
                    DamageDeal(_currentDamage * skillMulteple[2], 3);
                }
            }
            return;
        }

        if (_attackModule.Attack4 == 1)
        {
            // Sets current damage to 1.5 times the base and notifies listeners. Because it is
            // based on _damage, repeats don't stack: 50 becomes 75 every time.
            if (_warrior.UnitSpecialAttack()) { Damage = _damage * 1.5f; }
            return;
        }
    }

    public void LateExecute()
    {
        if (_moveModule == null || _attackModule == null) { return; }

        _warrior.LateExecute();
    }

    public void FixedExecute()
    {
        if (_moveModule == null || _attackModule == null) { return; }

        // Horizontal is passed first here, the reverse of the argument order used in Execute.
        _warrior.FixedExecute(_moveModule.Horizontal, _moveModule.Vertical);
    }

    /// <summary>
    /// Only a user unit reacts. The old target loses all of its stats listeners, not only the UI's.
    /// The new target is passed to the UI together with the attack module's targeting flag.
    /// </summary>
    public void OnTargetChanged(Unit oldTarget, Unit newTarget)
    {
        if (_isUser)
        {
            if (oldTarget != null) { oldTarget.RemoveAllStatsListeners(); }
            if (newTarget != null) { GameUIController.Instance.OnTargeting(newTarget, _attackModule.Target); }
            else { GameUIController.Instance.OnUntargeting(); }
        }
    }

}
