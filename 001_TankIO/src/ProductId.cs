/// <summary>
/// Holds the store product identifier strings for the purchasable combos, one public static string
/// field per combo. Each value is a shared dotted prefix followed by the field's name in lower case
/// and then "combo", so a field such as beeCombo maps to an identifier ending in "beecombo". Code
/// elsewhere reads these fields by name, and nothing in the class builds or checks them.
/// </summary>
public static class ProductId
{
    /// <summary>
    /// Every value below follows the same pattern, so a new combo gets the shared prefix plus its
    /// lower-cased name, with no separator, plus "combo".
    /// </summary>
    public static string teliotCombo = "com.quarito.tank.diep.io.teliotcombo";

    public static string neonCombo = "com.quarito.tank.diep.io.neoncombo";

    public static string electroCombo = "com.quarito.tank.diep.io.electrocombo";

    public static string teslaCombo = "com.quarito.tank.diep.io.teslacombo";

    public static string darkCombo = "com.quarito.tank.diep.io.darkcombo";

    public static string reaperCombo = "com.quarito.tank.diep.io.reapercombo";

    public static string shadowCombo = "com.quarito.tank.diep.io.shadowcombo";

    public static string blackCombo = "com.quarito.tank.diep.io.blackcombo";

    public static string nightmareCombo = "com.quarito.tank.diep.io.nightmarecombo";

    public static string kongCombo = "com.quarito.tank.diep.io.kongcombo";

    public static string titanCombo = "com.quarito.tank.diep.io.titancombo";

    public static string powerCombo = "com.quarito.tank.diep.io.powercombo";

    public static string kingCombo = "com.quarito.tank.diep.io.kingcombo";

    public static string forestCombo = "com.quarito.tank.diep.io.forestcombo";

    public static string flashCombo = "com.quarito.tank.diep.io.flashcombo";

    /// <summary>
    /// The identifier keeps the spelling "docter", so it matches the field name rather than a
    /// corrected word.
    /// </summary>
    public static string docterCombo = "com.quarito.tank.diep.io.doctercombo";

    public static string dragonflyCombo = "com.quarito.tank.diep.io.dragonflycombo";

    public static string beeCombo = "com.quarito.tank.diep.io.beecombo";

    public static string buttonflyCombo = "com.quarito.tank.diep.io.buttonflycombo";

    public static string octopusCombo = "com.quarito.tank.diep.io.octopuscombo";

    public static string sharkCombo = "com.quarito.tank.diep.io.sharkcombo";

    public static string waterdogCombo = "com.quarito.tank.diep.io.waterdogcombo";

    public static string whaleCombo = "com.quarito.tank.diep.io.whalecombo";

    public static string hippocampusCombo = "com.quarito.tank.diep.io.hippocampuscombo";

    public static string tinyshipCombo = "com.quarito.tank.diep.io.tinyshipcombo";

    public static string skirtCombo = "com.quarito.tank.diep.io.skirtcombo";

    /// <summary>
    /// These three identifiers differ only in the digit before "combo".
    /// </summary>
    public static string skeleton3Combo = "com.quarito.tank.diep.io.skeleton3combo";

    public static string skeleton4Combo = "com.quarito.tank.diep.io.skeleton4combo";

    public static string skeleton5Combo = "com.quarito.tank.diep.io.skeleton5combo";
}
