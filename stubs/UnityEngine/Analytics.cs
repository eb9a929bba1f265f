// Stand-in for the UnityEngine.Analytics namespace (Unity is not available here): only its name is needed.
namespace UnityEngine.Analytics
{
    // Nothing of Unity Analytics is used; the namespace only has to exist for a using directive.
    internal static class AnalyticsPlaceholder { }
}
