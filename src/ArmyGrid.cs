using UnityEngine;
using UnityEngine.UI;

public class ArmyGrid : MonoBehaviour, IOnUnitClick
{
    [SerializeField]
    private ArmyGoldSystem _goldSystem;

    [SerializeField]
    private Sprite _cellClosed;

    [SerializeField]
    private StatePanelController _statePanelController;

    private Sprite _selectedUnitImage;

    /// <summary>
    /// Army.Empty means no unit is selected, the same code as an empty grid cell.
    /// </summary>
    private byte _selectedUnit = Army.Empty;

    private readonly Army _army = Army.GetInstance(BattleType.Capture);

    public byte SelectedUnit
    {
        get
        {
            return _selectedUnit;
        }
        set
        {
            _selectedUnit = value;
        }
    }

    public Sprite SelectedUnitImage
    {
        get
        {
            return _selectedUnitImage;
        }
        set
        {
            _selectedUnitImage = value;
        }
    }
    
    /// <summary>
    /// Acts only when a unit is selected and the clicked cell is empty.
    /// </summary>
    public void OnElementClicked(int i, int j)
    {
        if (_selectedUnit != Army.Empty && _army.UnitGrid[i, j] == Army.Empty)
        {
            if (_goldSystem.TryToByuUnit(_selectedUnit))
            {
                // Cannons and catapults take a 3x3 block centred on the clicked cell.
                if (_selectedUnit == Army.Catapult || _selectedUnit == Army.Cannon)
                {
                    SetBigUnit(i, j);
                }
                else
                {
                    SetNormalUnit(i, j);
                }
            }
        }
    }

    private void SetBigUnit(int i, int j)
    {
        // If the surrounding block is not free, the purchase is undone through SellUnit and
        // nothing is placed.
        if (!_army.CheckEmptyAround(i, j))
        {
            _goldSystem.SellUnit(_selectedUnit);
            return;
        }
        for (var k = -1; k <= 1; k++)
        {
            for (var l = -1; l <= 1; l++)
            {
                if (k == 0 && l == 0)
                {
                    _army.SetUnit(_selectedUnit, i + k, j + l);
                    ArmyElement.GetElement(i + k + ArmyElement.ElementDivideSymbol + (j + l)).SetUnitImage(_selectedUnitImage);
                }
                else
                {
                    // Army.Closed marks cells covered by a big unit. The closed sprite is drawn only
                    // where SetUnit reports success.
                    if (_army.SetUnit(Army.Closed, i + k, j + l))
                    {
                        ArmyElement.GetElement(i + k + ArmyElement.ElementDivideSymbol + (j + l)).SetUnitImage(_cellClosed);
                    }
                }
            }
        }
    }

    private void SetNormalUnit(int i, int j)
    {
        _army.SetUnit(_selectedUnit, i, j);
        ArmyElement.GetElement(i + ArmyElement.ElementDivideSymbol + j).SetUnitImage(_selectedUnitImage);
    }

    /// <summary>
    /// The stat panel always shows CTL stats, whatever the battle type.
    /// </summary>
    public void OnUnitClick(byte unit, Sprite unitImage)
    {
        SelectedUnit = unit;
        _selectedUnitImage = unitImage;
        var unitParameters = UnitParams.GetUnitParam(unit, ModeType.CTL);
        var unitState = UnitsStatsTable.States[unit];
        _statePanelController.ActivePanels((int)unitParameters.Damage, (int)unitParameters.HP, unitState[2]);
    }

    /// <summary>
    /// Army data, cell images and gold are reset together so they stay in step.
    /// </summary>
    public void OnEraseClicked()
    {
        _army.Erase();
        ArmyElement.Erase();
        _goldSystem.Erase();
    }
}
