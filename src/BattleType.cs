/// <summary>
/// Two battle kinds with fixed numeric values: Capture is 0 and Duel is 1.
/// </summary>
public enum BattleType {
	Capture = 0,
	Duel = 1,
}
