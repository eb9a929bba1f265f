/*
 * Tracks living units that touch this object's trigger or collider and answers nearest-enemy
 * queries. Every trigger and collision callback, whether entering, staying or leaving, goes
 * through one check. That check adds a living unit once and drops a dead one, so leaving alone
 * never removes a unit. GetInstance returns the last instance to wake.
 */
using System.Collections.Generic;
using UnityEngine;

public class TargetCapture : MonoBehaviour
{
    static private TargetCapture _instance;
    private List<Unit> _targetList;

    private void Awake()
    {
        _instance = this;
        _targetList = new List<Unit>();
    }

    public Unit GetTarget(Unit self)
    {
        Unit target = null;
        float min = float.MaxValue;
        foreach (Unit chaTarget in _targetList)
        {
            // This skips the caller and any unit with the same owner name, and returns null when
            // no other side's unit is listed.
            if(chaTarget != self && !chaTarget.UserName.Equals(self.UserName)){
                float dist = Vector3.Distance(self.transform.position, chaTarget.transform.position);
                // Strict less-than keeps the first unit found when distances tie.
                if(dist < min){
                    min = dist;
                    target = chaTarget;
                }
            }
        }
        return target;
    }

    private void OnTriggerEnter(Collider other)
    {
        TriggerChecker(other.gameObject);
    }

    private void OnTriggerStay(Collider other)
    {
        TriggerChecker(other.gameObject);
    }

    private void OnTriggerExit(Collider other)
    {
        TriggerChecker(other.gameObject);
    }

    private void OnCollisionEnter(Collision other)
    {
        TriggerChecker(other.gameObject);
    }

    private void OnCollisionExit(Collision other)
    {
        TriggerChecker(other.gameObject);
    }

    private void OnCollisionStay(Collision other)
    {
        TriggerChecker(other.gameObject);
    }

    private void TriggerChecker(GameObject other)
    {
        Unit unit = other.GetComponent<Unit>();
        if (unit)
        {
            // A dead unit is removed even if it was never added, in which case Remove just returns
            // false.
            if (unit.IsAlive == false)
            {
                _targetList.Remove(unit);
            }
            else if(!_targetList.Contains(unit))
            {
                _targetList.Add(unit);
            }
        }
    }

    public static TargetCapture GetInstance()
    {
        return _instance;
    }
}
