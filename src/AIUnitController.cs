/*
 * Drives each unit in a serialized list that is not player-controlled. Update picks one ActionUse
 * per unit from its straight-line distance to its target and its warrior type, passes that choice
 * to the unit's AI attack and move modules, and then calls unit.Execute. FixedUpdate and
 * LateUpdate forward to FixedExecute and LateExecute for living units. Units that become
 * player-controlled (IsUser true) or are destroyed (null) are dropped from the list at the end of
 * Update. Start and AddUnit install fresh AI modules, whose wait counters hold input back for a
 * few Execute calls after a target is first seen.
 */
using System.Collections.Generic;
using WarriorAnimationDemo;
using UnityEngine;

public class AIUnitController : MonoBehaviour
{
    /// <summary>
    /// Roster of driven units. Update removes entries that turn into player units or are destroyed,
    /// and AddUnit appends to it.
    /// </summary>
    [SerializeField]
    private List<Unit> _units;
    /// <summary>
    /// Layers tested by the two raycast helpers.
    /// </summary>
    [SerializeField]
    private LayerMask _mask;

    /// <summary>
    /// Gives each unit not already under player control a fresh pair of AI modules. Player units
    /// keep their modules and are pruned on the first Update.
    /// </summary>
    void Start()
    {
        foreach(Unit unit in _units){
            if(unit.IsUser) continue;
            unit.IsUser = false;
            unit.AttackModule = new AttackAIUnityModule();
            unit.MoveModule = new MoveAIUnitModule();
        }
    }

    /// <summary>
    /// Returns the live list itself, so callers see every addition and removal made here.
    /// </summary>
    public List<Unit> Units
    {
        get
        {
            return _units;
        }
    }

    /// <summary>
    /// Returns a unit to AI control. The Contains check keeps duplicates out of the list, but the
    /// modules are replaced even when the unit is already listed, which restarts their wait
    /// counters.
    /// </summary>
    public void AddUnit(Unit unit)
    {
        if(!_units.Contains(unit))
        {
            _units.Add(unit);
        }
        unit.IsUser = false;
        unit.AttackModule = new AttackAIUnityModule();
        unit.MoveModule = new MoveAIUnitModule();
    }

    void Update()
    {
        // Removals are collected and applied after the loop, because removing from a List while a
        // foreach enumerates it throws InvalidOperationException.
        List<Unit> toDestroy = new List<Unit>();
        foreach(Unit unit in _units)
        {
            if(unit == null || unit.IsUser)
            {
                toDestroy.Add(unit);
                continue;
            }
                
            // Stays NoAction when there is no target or the unit is dead. That clears every attack
            // and move input, yet Execute still runs below.
            ActionUse factAction = ActionUse.NoAction;
            if(unit.Warrior.Target != null && unit.IsAlive)
            {
                // On the first frame with a target the unit only sends Wait, which zeroes both
                // modules' wait counters. After that the Target flag stays true and each frame
                // asks CheckOnSkillUse.
                if(!unit.AttackModule.Target){
                    unit.AttackModule.Target = true;
                    factAction = ActionUse.Wait; 
                    
                }else{
                    factAction = CheckOnSkillUse(unit);
                }
            }
            
            ((AttackAIUnityModule)unit.AttackModule).SetAttack(factAction);
            ((MoveAIUnitModule)unit.MoveModule).SetMove(factAction);
            // The modules are set first so Execute sees this frame's choice. A skill falls into
            // SetMove's default and clears movement, while MoveForward falls into SetAttack's
            // default and clears attacks.
            unit.Execute();
        }
        DestroyUnits(toDestroy);
    }

    /// <summary>
    /// Skips dead units, unlike Update, which still runs Execute for them with NoAction.
    /// </summary>
    void FixedUpdate()
    {
        foreach(Unit unit in _units)
        {
            if(unit == null || !unit.IsAlive) continue;
            unit.FixedExecute();
        }
    }

        /// <summary>
        /// Same filter as FixedUpdate, applied to LateExecute after the frame's Update work.
        /// </summary>
        void LateUpdate(){
        
        foreach(Unit unit in _units)
        {
            if(unit == null || !unit.IsAlive) continue;
            unit.LateExecute();
        }
    }

    

    /// <summary>
    /// Only removes the units from the roster; their GameObjects are left untouched.
    /// </summary>
    private void DestroyUnits(List<Unit> units){
        
        foreach(Unit unit in units){
            _units.Remove(unit);
        }
    }

    /// <summary>
    /// Its counter starts at 6, above _waitTime, so Execute does nothing until a Wait request
    /// resets the counter to 0.
    /// </summary>
    private class MoveAIUnitModule : MoveModule
    {
        /// <summary>
        /// After a Wait, five Execute calls (counter 0 to 4) clear movement. The sixth, at 5,
        /// starts forward movement and lifts the counter to 6, where it stays, so the byte never
        /// overflows.
        /// </summary>
        byte _waitTime = 5;
        byte _waitTimer = 6;

        public void SetMove(ActionUse type)
        {
            switch(type)
            {
                // Clears every input first so that only forward motion remains.
                case ActionUse.MoveForward:
                    SetMove(ActionUse.NoAction);
                    _vertical = 1;
                    break;

                // Restarts the wait window without touching the current inputs.
                case ActionUse.Wait:
                    _waitTimer = 0;
                    break;

                // Like MoveForward but also sets _autoFindPath. CheckOnSkillUse never returns
                // FindPath.
                case ActionUse.FindPath:
                    SetMove(ActionUse.NoAction);
                    _autoFindPath = true;
                    _vertical = 1;
                    break;

                // NoAction, the skills and every other value land here and zero all inputs.
                default:
                    _horizontal = 0;
                    _vertical = 0;
                    _dHorizontal = 0;
                    _dVertical = 0;
                    _jump = false;
                    _autoFindPath = false;
                    break;
            }
        }

        public override void Execute()
        {
            if(_waitTimer < _waitTime)
            {
                _waitTimer++;
                SetMove(ActionUse.NoAction);

            }else if(_waitTimer == _waitTime)
            {
                _waitTimer++;
                SetMove(ActionUse.NoAction);
                SetMove(ActionUse.MoveForward);
            }
        }
    }
    

    /// <summary>
    /// Casts from the unit toward its target for up to distance on _mask layers. Returns true only
    /// when it hits something whose GameObject is not the Target reference.
    /// </summary>
    private bool RaycastTarget(Unit unit, float distance)
    {
        RaycastHit hit;
        bool ray = Physics.Raycast(unit.transform.position, unit.Warrior.Target.transform.position - unit.transform.position, out hit, distance, _mask);
        
        if(ray && hit.collider.gameObject != unit.Warrior.Target)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Collects every _mask hit toward the target within dist plus 0.01 and returns true if any
    /// collider is tagged Wall. Units tagged Test log each hit's tag.
    /// </summary>
    private bool RaycastAllTarget(Unit unit, float dist)
    {
        RaycastHit[] hits = Physics.RaycastAll(unit.transform.position, unit.Warrior.Target.transform.position - unit.transform.position, dist + 0.01f, _mask);
        bool showLog = unit.tag.Equals("Test");
        foreach(RaycastHit hit in hits)
        {
            if (showLog)
            {
                Debug.Log(hit.collider.tag);
            }
            if(hit.collider.tag.Equals("Wall"))
            {
                return true;
            }
        }
        return false;
    }

    private ActionUse CheckOnSkillUse(Unit unit){
        float distance = Vector3.Distance(unit.transform.position, unit.Warrior.Target.transform.position);
        
        switch(unit.Warrior.WarriorType){
            
            case Warrior.Archer:
            {
                if(distance < 1.6f)
                {
                    return ActionUse.Skill1;
                }
                else if(distance < 8f)
                {
                    return ActionUse.Skill2;
                }
                else if(distance < 36.8f)
                {
                    return ActionUse.Skill3;
                }
                else
                {
                    return ActionUse.MoveForward;
                }
            }
            // Crossbow bands end at 2.2, 8.8 and 22, so a target at 10 gets Skill3.
            case Warrior.Crossbow:
            {
                if(distance < 2.2f)
                {
                    return ActionUse.Skill1;
                }
                else if(distance < 1.1f * 8f)
                {
                    return ActionUse.Skill2;
                }
                else if(distance < 2.2f * 10f)
                {
                    return ActionUse.Skill3;
                }
                else
                {
                    return ActionUse.MoveForward;
                }
            } 
            // Melee types have only two skill bands before MoveForward.
            case Warrior.TwoHanded: 
            {
                if(distance < 4f)
                {
                    return ActionUse.Skill1;
                }
                else if(distance < 9.2f)
                {
                    return ActionUse.Skill2;
                }
                else
                {
                    return ActionUse.MoveForward;
                }
            } 
            // The Knight's second band ends at 10, so a target at 9 gets Skill2.
            case Warrior.Knight:
            {
                if(distance < 2.5f)
                {
                    return ActionUse.Skill1;
                }
                else if(distance < 1.25f * 8f)
                {
                    return ActionUse.Skill2;
                }
                else
                {
                    return ActionUse.MoveForward;
                }
            }
            case Warrior.Spearman: 
            {
                if(distance < 3f)
                {
                    return ActionUse.Skill1;
                }
                else if(distance < 9.9f)
                {
                    return ActionUse.Skill2;
                }
                else
                {
                    return ActionUse.MoveForward;
                }
            } 
            // Hammer bands end at 3.2 and 8.64.
            case Warrior.Hammer:
            {
                if(distance < 3.2f)
                {
                    return ActionUse.Skill1;
                }
                else if(distance < 1.08f * 8f)
                {
                    return ActionUse.Skill2;
                }
                else
                {
                    return ActionUse.MoveForward;
                }
            }
            case Warrior.Swordsman:
            {
                if(distance < 2.8f)
                {
                    return ActionUse.Skill1;
                }
                else if(distance < 7f)
                {
                    return ActionUse.Skill2;
                }
                else
                {
                    return ActionUse.MoveForward;
                }
            }
                
            // Siege types use only Skill3, out to 50 units.
            case Warrior.Cannon:
            {
				if(distance < 50f){
                    return ActionUse.Skill3;
                }
                else
                {
                    return ActionUse.MoveForward;
                }
            }
            case Warrior.Catapult:
            {
                if(distance < 50f){
                    return ActionUse.Skill3;
                }
                else
                {
                    return ActionUse.MoveForward;
                }
            }
                
            // Warrior types not listed get NoAction.
            default:
                return ActionUse.NoAction;
        }
    }

    /// <summary>
    /// Uses the same counter scheme as MoveAIUnitModule. After a Wait, six Execute calls clear
    /// attack inputs, because the SetAttack(MoveForward) in the last call also lands in the default
    /// case.
    /// </summary>
    private class AttackAIUnityModule: AttackModule
    {
        byte _waitTime = 5;
        byte _waitTimer = 6;
        public void SetAttack(ActionUse type)
        {
            switch(type)
            {
                // Each skill clears the other attack inputs before raising its own, so one attack
                // is requested at a time.
                case ActionUse.Skill1:
                    SetAttack(ActionUse.NoAction);
                    _attack1 = 1;
                break;

                case ActionUse.Skill2:
                    SetAttack(ActionUse.NoAction);
                    _attack2 = 1;
                break;

                case ActionUse.Skill3:
                    SetAttack(ActionUse.NoAction);
                    _attack3 = 1;
                break;
			
                case ActionUse.Wait:
                    _waitTimer = 0;
                break;

                // Also clears _attack4, which no case here sets.
                default:
                    _attack1 = 0;
                    _attack2 = 0;
                    _attack3 = 0;
                    _attack4 = 0;
                break;
            }
        }

        public override void Execute()
        {
            if(_waitTimer < _waitTime)
            {
                _waitTimer++;
                SetAttack(ActionUse.NoAction);

            }else if(_waitTimer == _waitTime)
            {
                _waitTimer++;
                SetAttack(ActionUse.NoAction);
                SetAttack(ActionUse.MoveForward);
            }
        }
    }

}
