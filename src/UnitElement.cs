/*
 * Unit choice buttons for the army panel. Each one registers in a static list on Awake. A click
 * resets every registered button to its default sprite and marks itself as chosen. It then reports
 * its unit code and its child's sprite to the IOnUnitClick found under its great-grandparent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UnitElement : MonoBehaviour
{

    [SerializeField]
    private Sprite _default;

    [SerializeField]
    private Sprite _choosed;

    private static List<UnitElement> _elements = new List<UnitElement>();

    private IOnUnitClick _armyGrid;
    private Image _unitImage;
    
    private void Awake()
    {
        _elements.Add(this);
        // The inspector value of _default is replaced by the Image's current sprite here.
        _default = GetComponent<Image>().sprite;
        _armyGrid = transform.parent.parent.parent.GetComponentInChildren<IOnUnitClick>();
        _unitImage = transform.GetChild(0).GetComponent<Image>();
    }

    public void OnUnitClick()
    {
        DisableAll();
        GetComponent<Image>().sprite = _choosed;
        // The object name is the unit code, e.g. "3"; a name that isn't a number from 0 to 255
        // throws in Convert.ToByte.
        _armyGrid.OnUnitClick(Convert.ToByte(gameObject.name), _unitImage.sprite);
    }

    public void OnDisableClick()
    {
        GetComponent<Image>().sprite = _default;
    }

    public static void DisableAll()
    {
        foreach (var element in _elements)
        {
            element.OnDisableClick();
        }
    }

    public static void ClearList()
    {
        _elements = new List<UnitElement>();
    }
}
