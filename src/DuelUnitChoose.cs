/*
 * Handles the duel unit picker. A click stores the chosen unit code and sprite, writes the code
 * into the shared 1x1 UserDuel grid and shows that unit's stats. Erase empties the grid, resets
 * gold and hides the preview.
 */
using UnityEngine;
using UnityEngine.UI;

public class DuelUnitChoose : MonoBehaviour, IOnUnitClick
{
	[SerializeField]
	private ArmyGoldSystem _goldSystem;

	[SerializeField]
	private Image _unitImageObj; //gameobject with sprite of selected unit image to display in box
	[SerializeField]
	private StatePanelController _statePanel;

	private Sprite _selectedUnitImage;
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
	private byte _selectedUnit = Army.Empty;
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

	/// <summary>
	/// Set when the component is constructed; it creates the UserDuel slot if that slot is still
	/// empty, so every picker shares one grid.
	/// </summary>
	private readonly Duel _duel = (Duel)Army.GetInstance(Army.UserDuel);

	public void OnUnitClick(byte unit, Sprite unitImage)
	{
		SelectedUnit = unit;
		_selectedUnitImage = unitImage;
		_unitImageObj.sprite = unitImage;
		_unitImageObj.gameObject.SetActive(true);
		_duel.SetUnit(unit);
		UnitParamsStructure param = UnitParams.GetUnitParam(unit, ModeType.Duel);
		_statePanel.ActivePanels((int)param.Damage, (int)param.HP, UnitsStatsTable.States[unit][2]);
	}

	/// <summary>
	/// SelectedUnit and SelectedUnitImage keep their last values after an erase.
	/// </summary>
	public void OnEraseClicked()
	{
		_duel.Erase();
		_goldSystem.Erase();
		_unitImageObj.gameObject.SetActive(false);
		_statePanel.DeactivatePanel();
	}
}
