/// <summary>
/// A single parameterless callback, OnTargetDead, that passes no details about the target.
/// </summary>
public interface IOnTargetDead
{
    void OnTargetDead();
}
