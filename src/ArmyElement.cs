/*
 * Each grid cell works out its coordinates from its own name and its parent grid's number, then
 * registers itself in a static table keyed "i_j" on Awake. ArmyGrid looks cells up by that key to
 * draw unit sprites. Clicks pass the coordinates to the ArmyGrid two levels up. Erase blanks every
 * registered cell's image.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ArmyElement : MonoBehaviour
{
    public const string ElementDivideSymbol = "_";
    public const string GridLastSymbol = "d";

    private static readonly Dictionary<string, ArmyElement> _elements = new Dictionary<string, ArmyElement>();

    private ArmyGrid _grid;
    private Image _unitImage;
    private int _i;
    private int _j;
	
	private void Awake ()
	{
	    int[] cellIndexes = ParseElement(gameObject.name);
        int gridNumber = ParseGridNumber(transform.parent.name);
        _grid = transform.parent.parent.GetComponent<ArmyGrid>();

        _unitImage = transform.GetChild(0).GetComponent<Image>();

        // Grids 2 and 3 shift the row by 4 and grids 1 and 3 shift the column by 4, so cell "2_3"
        // under "Grid3" becomes key "6_7".
        _i = cellIndexes[0];
        if (gridNumber == 2 || gridNumber == 3)
            _i += 4;
        _j = cellIndexes[1];
        if (gridNumber == 1 || gridNumber == 3)
            _j += 4;
        // A later cell with the same key replaces the earlier one, so the table keeps the newest
        // instance.
        if (!_elements.ContainsKey(_i + ElementDivideSymbol + _j))
        {
            _elements.Add(_i + ElementDivideSymbol + _j, this);
        }
        else
        {
            _elements[_i + ElementDivideSymbol + _j] = this;
        }
	}

    public void OnClicked()
    {
        _grid.OnElementClicked(_i, _j);
    }

    public void SetUnitImage(Sprite image)
    {
        _unitImage.sprite = image;
        _unitImage.gameObject.SetActive(true);
    }

    public void SetEmptyUnit()
    {
        _unitImage.gameObject.SetActive(false);
        _unitImage.sprite = null;
    }

    private int[] ParseElement(string name)
    {
        int separatorIndex = name.IndexOf(ElementDivideSymbol);
        int i = Convert.ToInt32(name.Substring(0, separatorIndex));
        // Only one character after the separator is read, so the column must be a single digit.
        int j = Convert.ToInt32(name.Substring(separatorIndex + 1, 1));
        return new[] { i, j };
    }

    private int ParseGridNumber(string name)
    {
        // The number is the single character after the first "d" in the parent's name, e.g.
        // "Grid1" gives 1.
        int separatorIndex = name.IndexOf(GridLastSymbol);
        return Convert.ToInt32(name.Substring(separatorIndex + 1, 1));
    }

    public static ArmyElement GetElement(string indexes)
    {
        if (_elements != null && _elements.ContainsKey(indexes))
            return _elements[indexes];
        return null;
    }

    public static void Erase()
    {
        foreach (var armyElement in _elements.Values)
        {
            armyElement.SetEmptyUnit();
        }
    }
}
