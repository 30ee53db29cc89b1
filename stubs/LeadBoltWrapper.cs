// Stand-in for the LeadBolt ad service: asking for an ad shows nothing.
public static class LeadBoltWrapper {
  public static void LoadInterstitial() { }

  public static void LoadAlert() { }
}
