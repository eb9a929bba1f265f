/// <summary>
/// Four spawner kinds: User and Bot, each with a Duel variant.
/// </summary>
public enum SpawnerType
{
    User,
    Bot,
    UserDuel,
    BotDuel
}
