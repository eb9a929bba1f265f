using System;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The catapult's reload and shot, kept by value in Catapult's serialized field. A shot throws a
/// stone (a prefab with Weapon, Rigidbody and a trigger collider) at the unit's target.
/// </summary>
[Serializable]
public class CatapultAction
{
    [SerializeField]
    private GameObject _stonePrefab;
    [SerializeField]
    private GameObject _stoneSpawnPoint;
    [SerializeField]
    private float _reloadTime = 5;
    [SerializeField]
    private float _power = 20;
    [SerializeField]
    private float _stoneLifeTime = 5;

    private Unit _unit;
    private IWarriorActionIntarface _warrior;
    private float _reloadTimer;
    private bool _isReloaded;

    public void Init(Unit unit)
    {
        _unit = unit;
        _warrior = unit.GetComponent<IWarriorActionIntarface>();
        _reloadTimer = 0;
        _isReloaded = false;
    }

    /// <summary>
    /// Called every frame while the catapult lives; reloaded after _reloadTime seconds.
    /// </summary>
    public void Execute()
    {
        if (_isReloaded) { return; }

        _reloadTimer += Time.deltaTime;
        if (_reloadTimer >= _reloadTime) { _reloadTimer = 0; _isReloaded = true; }
    }

    /// <summary>
    /// Fires one stone with the unit's current Damage; false when not reloaded, dead or without a target.
    /// </summary>
    public bool TryAttack()
    {
        if (!_isReloaded || !_unit || !_unit.IsAlive || _warrior == null || !_warrior.Target) { return false; }

        Vector3 from = _stoneSpawnPoint ? _stoneSpawnPoint.transform.position : _unit.transform.position;
        GameObject stone = Object.Instantiate(_stonePrefab);
        stone.transform.position = from;
        var weapon = stone.GetComponent<Weapon>();
        weapon.Init(_unit);
        weapon.NewAttack(1, _unit.Damage);

        // A far point along the aim, so the stone always flies at _power whatever the distance.
        Vector3 aim = _warrior.Target.transform.position - from;
        stone.GetComponent<Rigidbody>().velocity = Vector3.MoveTowards(Vector3.zero, aim * 1000000f, _power);
        Object.Destroy(stone, _stoneLifeTime);

        var animation = _unit.GetComponent<Animation>();
        if (animation) { animation.Play("Attack"); }

        _isReloaded = false;
        return true;
    }
}
