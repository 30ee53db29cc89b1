/*
 * Spins the object each frame by the set degrees per second around each axis, scaled by frame
 * time.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {
  public float angleXPerSecond = 0.0f;
  public float angleYPerSecond = 0.0f;
  public float angleZPerSecond = 140.0f;

  // Update is called once per frame
  private void Update() {
    transform.Rotate(angleXPerSecond * Time.deltaTime, angleYPerSecond * Time.deltaTime, angleZPerSecond * Time.deltaTime);
  }
}
