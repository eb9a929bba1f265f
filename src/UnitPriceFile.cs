/// <summary>
/// Fixed table with one string row per unit type: code, name and price. Row index equals the code,
/// and callers index rows directly and read column 2.
/// </summary>
public class UnitPriceFile{
    //0)unit type 1)unit name 2)unit price
    public static readonly string[,] UnitPrice = new string[,]{
        {"0", "Knight", "60"},
        {"1", "Spearman", "70"},
        {"2", "Swordsman", "80"},
        {"3", "Archer", "90"},
        {"4", "Crossbow", "100"},
        {"5", "THWarrior", "150"},
        {"6", "Hammer", "180"},
        {"7", "Cannon", "500"},
        {"8", "Catapult", "800"},
        
    };
    
}
