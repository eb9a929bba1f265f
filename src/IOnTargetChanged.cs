/// <summary>
/// Callback receiving both the previous and the new target Unit on a change.
/// </summary>
public interface IOnTargetChanged{
	void OnTargetChanged(Unit oldTarget, Unit newTarget);
}
