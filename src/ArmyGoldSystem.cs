/*
 * Tracks gold while an army is assembled. Buying subtracts a unit's price from column 2 of the
 * price table, selling adds it back, and Erase restores the base amount. Every change through
 * CurrentGold is copied to the Text on the first child, which Awake binds before showing the
 * starting gold.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ArmyGoldSystem : MonoBehaviour
{
    [SerializeField]
    private int _baseGold = 850;

    private Text _goldTextField;
    private int _currentGold;
    private float _baseGoldMultiple;

    public float BaseGoldMultiple
    {
        get
        {
            return _baseGoldMultiple;
        }
        set
        {
            // Setting the multiple adds multiple times base to current gold, then reapplies
            // BaseGold so the base grows by the same share: with 850 and 0.5, gold rises by 425
            // and the base becomes 1275. A second set compounds on that new base.
            _baseGoldMultiple = value;
            CurrentGold += (int)(_baseGoldMultiple * _baseGold);
            BaseGold = _baseGold;
        }
    }

    public int BaseGold
    {
        get
        {
            return _baseGold;
        }
        set
        {
            // The stored base is always the given value plus its multiplied share, truncated to an
            // int.
            _baseGold = value + (int)(value * _baseGoldMultiple);
        }
    }

    public int[] UnitCosts
    {
        get
        {
            var costs = new int[UnitPriceFile.UnitPrice.GetLength(0)];
            for (var i = 0; i < costs.Length; i++)
            {
                costs[i] = Convert.ToInt32(UnitPriceFile.UnitPrice[i, 2]);
            }
            return costs;
        }
    }

    public int CurrentGold
    {
        get
        {
            return _currentGold;
        }
        set
        {
            _currentGold = value;
            if (_goldTextField != null)
            {
                _goldTextField.text = _currentGold.ToString();
            }
        }
    }

    private void Awake()
    {
        _goldTextField = transform.GetChild(0).GetComponent<Text>();
        _currentGold = _baseGold;
        _goldTextField.text = _baseGold.ToString();
    }

    /// <summary>
    /// Takes the unit's price off the gold, or refuses when the gold is short. unit indexes the
    /// price table directly, so a type outside its rows throws.
    /// </summary>
    public bool TryToByuUnit(byte unit)
    {
        int cost = Convert.ToInt32(UnitPriceFile.UnitPrice[unit, 2]);
        if (cost > CurrentGold)
        {
            return false;
        }
        CurrentGold -= cost;
        return true;
    }

    /// <summary>
    /// Refunds the full price; ArmyGrid uses it when a big unit has been paid for but its 3x3 area
    /// is not empty.
    /// </summary>
    public void SellUnit(byte unit)
    {
        int cost = Convert.ToInt32(UnitPriceFile.UnitPrice[unit, 2]);
        CurrentGold += cost;
    }

    public void Erase()
    {
        CurrentGold = _baseGold;
    }
}
