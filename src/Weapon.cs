using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A hitting part with a trigger collider: the cannon ball, the catapult's stone.
/// NewAttack arms it for _hitWindow seconds; while armed, each living unit of another side that
/// touches it takes the attack's damage once, up to the attack's number of units.
/// </summary>
public class Weapon : MonoBehaviour
{
    /// <summary>
    /// Seconds an attack stays armed; a projectile needs its whole flight.
    /// </summary>
    [SerializeField]
    private float _hitWindow = 0.5f;

    private Unit _owner;
    private float _damage;
    private int _hitsLeft;
    private float _armedTimer;
    private readonly List<Unit> _hitUnits = new List<Unit>();

    public void Init(Unit owner)
    {
        _owner = owner;
    }

    /// <summary>
    /// Starts a new attack: number is how many units it may hit (each once), damage what each takes.
    /// </summary>
    public void NewAttack(int number, float damage)
    {
        _hitsLeft = number;
        _damage = damage;
        _armedTimer = _hitWindow;
        _hitUnits.Clear();
    }

    void Update()
    {
        if (_armedTimer > 0)
        {
            _armedTimer -= Time.deltaTime;
            if (_armedTimer <= 0) { _hitsLeft = 0; }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        Hit(other);
    }

    void OnTriggerStay(Collider other)
    {
        Hit(other);
    }

    private void Hit(Collider other)
    {
        // The owner is kept by reference, so a projectile still knows its side after the shooter is gone.
        if (_hitsLeft <= 0 || ReferenceEquals(_owner, null)) { return; }

        var unit = other.GetComponentInParent<Unit>();
        if (!unit || !unit.IsAlive || unit.UserName == _owner.UserName || _hitUnits.Contains(unit)) { return; }

        _hitUnits.Add(unit);
        _hitsLeft--;
        unit.DamageTake(_damage, false);
    }
}
