// Stand-in for the Unity Ads service: no ad is ever ready, so none is shown.
namespace UnityEngine.Advertisements {
  public static class Advertisement {
    public static void Initialize(string appId, bool testMode) { }

    public static bool isReady() {
      return false;
    }

    public static void Show() { }
  }
}
