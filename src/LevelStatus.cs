/// <summary>
/// Four level states, Opened, Closed, Complited and Developing, valued 0 through 3.
/// </summary>
public enum LevelStatus { Opened, Closed, Complited, Developing }
