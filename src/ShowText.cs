/*
 * When a Player-tagged collider enters this trigger, turns on the renderers of go_Show objects and
 * turns off those of go_Hide.
 */
using UnityEngine;

public class ShowText : MonoBehaviour {

  public GameObject[] go_Show;
  public GameObject[] go_Hide;

  void OnTriggerEnter(Collider other) {
    if (other.gameObject.tag == "Player") {
      foreach (GameObject g in go_Show) {
        g.GetComponent<Renderer>().enabled = true;
      }
      foreach (GameObject g1 in go_Hide) {
        g1.GetComponent<Renderer>().enabled = false;

      }

    }
  }
}
