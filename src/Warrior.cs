namespace WarriorAnimationDemo
{
    /// <summary>
    /// The unit kinds: seven on foot (WarriorController) and the two siege machines (Cannon,
    /// Catapult).
    /// </summary>
    public enum Warrior
    {
        Knight,
        Spearman,
        Swordsman,
        Archer,
        Crossbow,
        TwoHanded,
        Hammer,
        Cannon,
        Catapult,
    }
}
