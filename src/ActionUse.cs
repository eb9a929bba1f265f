/*
 * Enumerates eight action choices, from three skills through Wait to NoAction.
 */
using UnityEngine;

public enum ActionUse 
{
    Skill1,
    Skill2,
    Skill3,
    MoveForward,
    FindPath,
    TargetActivate,
    Wait,
    NoAction
}
