// Stand-in for Unity's UnityEngine.QualitySettings (keeps the quality level; level 0 at start and on EngineHost.Reset).
namespace UnityEngine
{
    public sealed class QualitySettings
    {
        static int level;

        static QualitySettings()
        {
            EngineHost.Resetting += () => level = 0;
        }

        QualitySettings()
        {
        }

        public static int GetQualityLevel()
        {
            return level;
        }

        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            level = index;
        }
    }
}
