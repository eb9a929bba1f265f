/*
 * Shows a unit's health and damage as they change, with a slider set to the health percentage and
 * texts for current, maximum and percentage.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using System;

public class UnitPanelStates : MonoBehaviour, IOnHeroStatsChanged
{
    [SerializeField]
    private Slider _hpBar;
    
    [SerializeField]
    private Text _hpValue;
    
    [SerializeField]
    private Text _damageValue;

    public void OnHpChanged(float curHp, float maxHp)
    {
        // 450 of 900 gives 50, shown as "450/900 (50%)"; a maximum of 0 makes the float division
        // give infinity or NaN.
        var percentValue = curHp / maxHp * 100;
        _hpBar.value = percentValue;
        _hpValue.text = new StringBuilder().Append(curHp).Append("/").Append(maxHp).
                                            Append(" (").Append(percentValue).Append("%)").ToString();
    }

    public void OnDamageChanged(float damage)
    {
        _damageValue.text = Convert.ToString(damage);
    }
}
