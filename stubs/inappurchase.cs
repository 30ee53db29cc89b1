// Stand-in for the store's in-app purchases: nothing is bought, so the count of bought vehicles
// stays 0 and the first vehicle is used. Only a test may set it.
public static class inappurchase {
  public static int count;
}
