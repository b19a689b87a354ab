namespace TankIO
{
    /// <summary>
    /// Fills TreasureManager.nameBoxArr, the box names shown on screen, with the texts of the
    /// current language, in the order of TreasureManager.originNameBoxArr.
    /// </summary>
    public static class LocalizationUpdateComponentText
    {
        private static string[] boxNameKeys = new string[]
        {
            "bronzeBox",
            "silverBox",
            "goldenBox",
            "platinumBox",
            "epicBox",
            "legendaryBox",
            "woodenBox"
        };

        public static void SetBoxNameLocalization()
        {
            for (int i = 0; i < boxNameKeys.Length; i++)
            {
                TreasureManager.nameBoxArr[i] = LocalizationText.GetText(boxNameKeys[i]);
            }
        }
    }
}
