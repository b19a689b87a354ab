// Stand-in for Unity's UnityEngine.Analytics.AnalyticsResult (what CustomEvent returns).
namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok = 0
    }
}
