/// <summary>
/// Callbacks reporting hero stat changes: current and maximum HP, and damage.
/// </summary>
public interface IOnHeroStatsChanged{
	void OnHpChanged(float curHp,float maxHp);
	void OnDamageChanged(float damage);
}
