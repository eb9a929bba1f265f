/*
 * Shows one unit's price, using the parent object's name, read as an integer, as an index into the
 * cost list.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GoldElement : MonoBehaviour
{
    [SerializeField]
    private ArmyGoldSystem _goldSystem;

    [SerializeField]
    private Text _costText;

	private void Awake ()
	{
	    _costText.text = _goldSystem.UnitCosts[Convert.ToInt32(transform.parent.name)].ToString();
	}
}
