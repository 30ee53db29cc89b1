using UnityEngine;
using Xunit;

// The engine stand-in is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests {
  [Fact]
  public void RotateSpinsByItsAnglesPerSecond() {
    Engine.Reset();
    Engine.AddScene("Coin", () => new GameObject("Coin").AddComponent<Rotate>());
    Application.LoadLevel(0);
    Engine.Wait(1);
    Assert.Equal(140, GameObject.Find("Coin").transform.rotation.eulerAngles.z, 0.5);
  }
}
