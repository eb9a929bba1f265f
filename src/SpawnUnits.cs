/*
 * Places one army's units on load. Awake picks the army data by spawner type and derives a
 * placement rectangle and facing. It then walks the army grid, instantiating a prefab for each
 * recognized code, setting its owner name and stats, and registering it with the required
 * AIUnitController. InitParams must run before Spawn, because every position uses its bounds and
 * steps.
 */
using UnityEngine;

[RequireComponent(typeof(AIUnitController))]
public class SpawnUnits : MonoBehaviour
{
    /// <summary>
    /// Spawn indexes this by unit code, with SpearMan at slot 0 through Catapult at slot 8, so it
    /// needs at least nine entries.
    /// </summary>
    [SerializeField]
    private Unit[] _prefabs;
    [SerializeField]
    private Vector2 _spawnSize = new Vector2(10,10);
    [SerializeField]
    private SpawnerType _type;
    [SerializeField]
    private Material _currentProjector;
    public Material CurrentProjector
    {
        get
        {
            return _currentProjector;
        }
    }

    private Army _army;
    /// <summary>
    /// Bounds and steps are in world units, and the Y pair holds world z values.
    /// </summary>
    private float _minX, _maxX, _minY, _maxY, _steepX, _steepY, _startAngle;
    private AIUnitController _unitController;

    private void Awake()
    {
        // Only BotDuel reads its grid from Duel; every other type, UserDuel included, passes its
        // numeric enum value to Army.GetInstance.
        if (_type == SpawnerType.BotDuel)
        {
            _army = Duel.GetInstance(Army.BotDuel);
        }
        else
        {
            _army = Army.GetInstance((byte)_type);
        }

        _unitController = GetComponent<AIUnitController>();
        InitParams();
        Spawn();
    }

    void InitParams()
    {
        // User and Bot spread units over the spawn rectangle. The duel types stack every unit on the
        // spawner position with zero step.
        if (_type < SpawnerType.UserDuel)
        {
            _minX = transform.position.x - _spawnSize.x / 2;
            _maxX = _minX + _spawnSize.x;
            _minY = transform.position.z - _spawnSize.y / 2;
            _maxY = _minY + _spawnSize.y;
            // The step is an eighth of the size. With the default 10 by 10 area it is 1.25, so
            // column 8 lands at minX + 8 * 1.25 = maxX and nine columns span the width exactly.
            _steepX = _spawnSize.x / 8;
            _steepY = _spawnSize.y / 8;
        }
        else
        {
            _minX = transform.position.x;
            _maxX = transform.position.x;
            _minY = transform.position.z;
            _maxY = transform.position.z;
            _steepX = 0;
            _steepY = 0;
        }

        // User and UserDuel face +90 degrees and the rest face -90, so the opposing sides face
        // each other.
        if (_type == SpawnerType.User
            || _type == SpawnerType.UserDuel)
        {
            _startAngle = 90;
        }
        else
        {
            _startAngle = -90;
        }
    }

    private GameObject CreateUnit(Unit prefab, Vector2 pos)
    {
        // Grid y maps to world z, units sit at height zero, and each is parented to the spawner.
        return Instantiate(prefab.gameObject, new Vector3(pos.x, 0, pos.y), Quaternion.Euler(0, _startAngle, 0), transform);
    }

    public void Spawn()
    {
        // Row 0 sits at maxY and each later row moves one step toward minY, while columns grow
        // from minX.
        for (int y = 0; y < _army.UnitGrid.GetLength(0); y++)
        {
            for (int x = 0; x < _army.UnitGrid.GetLength(1); x++)
            {
                GameObject u;
                switch (_army.UnitGrid[y, x])
                {
                    case Army.SpearMan:
                        u = CreateUnit(_prefabs[0], new Vector2(_minX + _steepX * x, _maxY - _steepY * y));
                        break;
                    case Army.SwordsMan:
                        u = CreateUnit(_prefabs[1], new Vector2(_minX + _steepX * x, _maxY - _steepY * y));
                        break;
                    case Army.Knight:
                        u = CreateUnit(_prefabs[2], new Vector2(_minX + _steepX * x, _maxY - _steepY * y));
                        break;
                    case Army.Hammer:
                        u = CreateUnit(_prefabs[3], new Vector2(_minX + _steepX * x, _maxY - _steepY * y));
                        break;
                    case Army.THWarrior:
                        u = CreateUnit(_prefabs[4], new Vector2(_minX + _steepX * x, _maxY - _steepY * y));
                        break;
                    case Army.Archer:
                        u = CreateUnit(_prefabs[5], new Vector2(_minX + _steepX * x, _maxY - _steepY * y));
                        break;
                    case Army.Crossbow:
                        u = CreateUnit(_prefabs[6], new Vector2(_minX + _steepX * x, _maxY - _steepY * y));
                        break;
                    case Army.Cannon:
                        u = CreateUnit(_prefabs[7], new Vector2(_minX + _steepX * x, _maxY - _steepY * y));
                        break;
                    case Army.Catapult:
                        u = CreateUnit(_prefabs[8], new Vector2(_minX + _steepX * x, _maxY - _steepY * y));
                        break;
                    default:
                        // Any unlisted code spawns nothing and skips the setup below.
                        continue;
                }

                Unit unit = u.GetComponent<Unit>();
                // The owner name is the enum name, which TargetCapture compares to tell sides
                // apart.
                unit.UserName = _type.ToString();
                UnitParamsStructure param;
                // Stats come from the same grid code, with CTL values for User and Bot and Duel
                // values otherwise.
                if (_type < SpawnerType.UserDuel)
                {
                    param = UnitParams.GetUnitParam(_army.UnitGrid[y, x], ModeType.CTL);
                }
                else
                {
                    param = UnitParams.GetUnitParam(_army.UnitGrid[y, x], ModeType.Duel);
                }
                unit.BaseDamage = param.Damage;
                unit.BasedHP = param.HP;
                // The unit is registered only after its damage and HP are set.
                _unitController.AddUnit(unit);
            }
        }
    }
}
