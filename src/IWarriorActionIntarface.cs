/*
 * Contract for driving a warrior's actions. Execute takes axis inputs plus targeting and autopath
 * flags, and LateExecute and FixedExecute come alongside it. One-call methods trigger single
 * moves.
 */
using UnityEngine;
using WarriorAnimationDemo;

public interface IWarriorActionIntarface {
    UnityEngine.GameObject Target { get; set; }
    Warrior WarriorType { get; set; }
    void Execute(float v, float h, float dv, float dh, bool targetingState, bool autopathState);
    void LateExecute();
    void FixedExecute(float h, float v);
    void UnitUnSheathWeapon();
    void UnitStand();
    void UnitJump();
	void UnitBlockMode (bool state);
	void UnitBlockMode2 (bool state);
	void UnitTargetMode(bool state);
    void UnitBlockHit();
    void UnitBlockBreak();
    void UnitDash(string type);
    /// <summary>
    /// Returns a bool, unlike most action methods, so callers can learn the outcome.
    /// </summary>
    bool UnitAttackChiin();
    void UnitReload();
    bool UnitRangeAttack();
	bool UnitRangeAttack2();
	bool UnitMoveAttack();
	bool UnitMoveAttack2();
	bool UnitSpecialAttack();
    void UnitDeath();
    void UnitSeatchWeapon();
    void UnitRevive();
    
}
