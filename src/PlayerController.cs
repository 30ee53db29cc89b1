/*
 * Drives the player character from input each frame: W and S move forward or back, A and D turn,
 * the Jump button starts a timed jump, and three attack keys start timed attacks. The legacy
 * Animation component picks a clip to match each action. Coroutines own the timed states: they set
 * jumping or an attack flag, wait, then clear it, and Update checks those flags to block
 * overlapping actions. The attack flags, damage values and stopPlayer are static, so they are
 * shared with other scripts and persist across scene loads. Die, reached from LevelManager by
 * SendMessage, plays the death clip once, takes a life and stops all control.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour {
  public float runSpeed = 10.0f;
  public float walkSpeed = 1.0f;
  public float jumpSpeed = 7f;
  public float jumpHeight = 0.5f;
  public float turnAnglePerSec = 80.0f;
  public float WaitAfterDeath = 1.0f;

  //Animations
  public AnimationClip idleAnimation;
  public bool useIdleAnimation2 = false;
  public AnimationClip idleAnimation2;
  public AnimationClip runAnimation;
  public bool useWalkAnimation = false;
  public AnimationClip walkAnimation;
  public bool walkIsDefault = false;
  public AnimationClip jumpAnimation;
  public bool JumpAnimation = false;
  public float delayBeforeJump = 0f;
  public AnimationClip dieAnimation;
  public float timeOfAttack = 1.5f;
  public float timeOfAttack2 = 2.65f;

  public AnimationClip attackAnimation;
  public int damageFromAttack;
  public AudioClip SoundOfAttack;
  public bool useAtack2 = false;

  public AnimationClip attackAnimation2;
  public int damageFromAttack2;
  public AudioClip SoundOfAttack2;
  public bool useAtack3 = false;

  public AnimationClip attackAnimation3;
  public int damageFromAttack3;
  public float timeOfAttack3;
  public AudioClip SoundOfAttack3;

  //Input#Key
  public string goForwardKey = "w";

  public string goBackwardKey = "s";
  public string turnLeftKey = "a";
  public string turnRightKey = "d";
  public string jumpKey = "space";
  public string walk_runChange = "f";
  public string attack1Key = "e";
  public string attack2Key = "r";
  public string attack3Key = "t";
  /// <summary>
  /// Copied from the per-instance damage fields in Start, so other scripts can read damage without
  /// a reference to this player.
  /// </summary>
  public static int damage1 = 0;
  public static int damage2 = 0;
  public static int damage3 = 0;

  private System.Random randIdle;
  private bool chosenIdle;
  private bool walking = false;
  private bool turningR;
  private bool turningL;
  private bool jumping;
  private bool jumpingNow;
  public static bool attack = false;
  public static bool attack2 = false;
  public static bool attack3 = false;
  private bool going;
  private bool dead;
  public static bool doganim;
  /// <summary>
  /// When set, Update skips movement, turning and jumping and sets runSpeed to 0; attacks are still
  /// read.
  /// </summary>
  public static bool stopPlayer = false;
  public static bool thiefTag;

  private void Start() {
    // Statics keep their value across scene loads, so this clears the freeze for the new scene.
    stopPlayer = false;
    damage1 = damageFromAttack;
    damage2 = damageFromAttack2;
    damage3 = damageFromAttack3;

    JumpAnimation = false;

    randIdle = new System.Random();

    // Walk mode only changes speed and clip choice; the walk_runChange key toggles it later.
    if (walkIsDefault) {
      walking = true;
    }
  }

  private void Update() {
    if (stopPlayer) {
      runSpeed = 0;
    }
    if (!dead) {
      // While JumpProcess has gravity off, the player rises at jumpSpeed units per second.
      if (jumpingNow)
        transform.Translate(0, jumpSpeed * Time.deltaTime, 0);

      if (!stopPlayer) {
        if (CFInput.GetKey(KeyCode.W)) {
          chosenIdle = false;
          going = true;
          // Full speed needs run mode and no attack. During an attack the player still moves, at
          // walkSpeed, but keeps the attack clip.
          if (!walking && !attack && !attack2 && !attack3) {
            if (!jumping) {
              transform.animation.clip = runAnimation;
              transform.animation.Play();
            }

            transform.Translate(0, 0, runSpeed * Time.deltaTime);
          }
          else {
            if (!jumping && !attack && !attack2 && !attack3) {
              if (useWalkAnimation)
                transform.animation.clip = walkAnimation;
              else
                transform.animation.clip = runAnimation;
              transform.animation.Play();
            }

            transform.Translate(0, 0, walkSpeed * Time.deltaTime);
          }
        }
        else if (CFInput.GetKey(KeyCode.S)) {
          chosenIdle = false;
          going = true;

          if (!walking && !attack && !attack2 && !attack3) {
            if (!jumping) {
              transform.animation.clip = runAnimation;
              transform.animation.Play();
            }

            transform.Translate(0, 0, -runSpeed * Time.deltaTime);
          }
          else {
            if (!jumping && !attack && !attack2 && !attack3) {
              if (useWalkAnimation)
                transform.animation.clip = walkAnimation;
              else
                transform.animation.clip = runAnimation;
              transform.animation.Play();
            }

            transform.Translate(0, 0, -walkSpeed * Time.deltaTime);
          }
        }
        else {
          going = false;

          // Idle plays only while nothing else drives the animation. chosenIdle makes the random
          // pick between the two idle clips happen once per idle spell, and any move, turn, jump
          // or attack clears it for a fresh pick.
          if (!turningR && !turningL && !jumping && !attack && !attack2 && !attack3) {
            if (useIdleAnimation2) {
              if (!chosenIdle) {
                int r = randIdle.Next(2);
                if (r == 0) {
                  chosenIdle = true;
                  transform.animation.clip = idleAnimation;
                  transform.animation.Play();
                }
                else {
                  chosenIdle = true;
                  transform.animation.clip = idleAnimation2;
                  transform.animation.Play();
                }
              }
            }
            else {
              transform.animation.clip = idleAnimation;
              transform.animation.Play();
            }
          }
        }

        if (CFInput.GetKey(KeyCode.A)) {
          turningL = true;
          chosenIdle = false;

          if (!jumping && !attack && !attack2 && !attack3) {
            // Turning in place uses the walk clip; turning while moving uses the run clip unless
            // walk mode with a walk clip is on.
            if (useWalkAnimation && walking)
              transform.animation.clip = walkAnimation;
            else if (going)
              transform.animation.clip = runAnimation;
            else
              transform.animation.clip = walkAnimation;

            transform.animation.Play();
          }

          transform.Rotate(0, -turnAnglePerSec * Time.deltaTime, 0);
        }
        else {
          turningL = false;
        }

        if (CFInput.GetKey(KeyCode.D)) {
          turningR = true;
          chosenIdle = false;

          if (!jumping && !attack && !attack2 && !attack3) {
            if (useWalkAnimation && walking)
              transform.animation.clip = walkAnimation;
            else if (going)
              transform.animation.clip = runAnimation;
            else
              transform.animation.clip = walkAnimation;

            transform.animation.Play();
          }

          transform.Rotate(0, turnAnglePerSec * Time.deltaTime, 0);
        }
        else {
          turningR = false;
        }
      }

      // jumping stays true for the whole coroutine, so holding Jump does not start a second jump
      // until the previous one ends.
      if (!stopPlayer && CFInput.GetButton("Jump") && !attack && !attack2 && !attack3 && !jumping) {
        chosenIdle = false;

        transform.animation.clip = jumpAnimation;
        transform.animation.Play();

        StartCoroutine(JumpProcess());
      }

      // Attacks read Input with the configurable key names rather than CFInput. Any running attack
      // blocks the others, and attacks 2 and 3 also need their use flags.
      if (Input.GetKeyDown(attack1Key) && !attack && !attack2 && !attack3) {
        chosenIdle = false;

        transform.animation.clip = attackAnimation;
        transform.animation.Play();

        StartCoroutine(AttackProcess());
      }

      if (Input.GetKeyDown(attack2Key) && !attack && !attack2 && !attack3 && useAtack2) {
        chosenIdle = false;

        transform.animation.clip = attackAnimation2;
        transform.animation.Play();

        StartCoroutine(AttackProcess2());
      }

      if (Input.GetKeyDown(attack3Key) && !attack && !attack2 && !attack3 && useAtack3) {
        chosenIdle = false;

        transform.animation.clip = attackAnimation3;
        transform.animation.Play();

        StartCoroutine(AttackProcess3());
      }

      // Switches between walk and run mode on each press.
      if (Input.GetKeyDown(walk_runChange)) {
        if (!walking) {
          walking = true;
        }
        else {
          walking = false;
        }
      }
    }
  }

  public void Die() {
    // Only the first call takes a life; the flag also stops all control in Update.
    if (!dead) {
      dead = true;

      animation.clip = dieAnimation;
      animation.wrapMode = WrapMode.Once;
      animation.Play();

      // LevelManager resets lives to StartAmountOfLives in its Start.
      LevelManager.lives--;

      StartCoroutine(DieAndAgain());
    }
  }

  private void OnTriggerEnter(Collider other) {
    if (other.gameObject.tag == "CheckPoint") {
    }

    // Setting the shared health to zero makes LevelManager's Update send Die on its next frame.
    if (other.gameObject.tag == "DeathField") {
      LevelManager.playerH = 0;
    }
  }

  /// <summary>
  /// Returns to the idle clip after WaitAfterDeath seconds; dead stays true, so input is still
  /// ignored.
  /// </summary>
  private IEnumerator DieAndAgain() {
    yield return new WaitForSeconds(WaitAfterDeath);

    animation.Stop();
    animation.clip = idleAnimation;
    animation.Play();
  }

  /// <summary>
  /// For example, with delayBeforeJump 0, jumpHeight 0.5 and jumpSpeed 7, the player rises about
  /// 3.5 units in 0.5 seconds with gravity off, then falls with gravity on. Another jump can start
  /// 1 second later, 1.5 seconds after the press.
  /// </summary>
  private IEnumerator JumpProcess() {
    jumping = true;

    yield return new WaitForSeconds(delayBeforeJump);

    jumpingNow = true;
    rigidbody.useGravity = false;

    yield return new WaitForSeconds(jumpHeight);

    rigidbody.useGravity = true;
    jumpingNow = false;

    yield return new WaitForSeconds(jumpHeight * 2);

    jumping = false;
  }

  /// <summary>
  /// Each attack coroutine holds its static flag for that attack's duration and plays that attack's
  /// sound on this object's AudioSource, so other scripts can see an attack is under way.
  /// </summary>
  private IEnumerator AttackProcess() {
    attack = true;
    audio.clip = SoundOfAttack;
    audio.Play();

    yield return new WaitForSeconds(timeOfAttack);

    attack = false;
  }

  private IEnumerator AttackProcess2() {
    attack2 = true;
    audio.clip = SoundOfAttack2;
    audio.Play();

    yield return new WaitForSeconds(timeOfAttack2);

    attack2 = false;
  }

  private IEnumerator AttackProcess3() {
    attack3 = true;
    audio.clip = SoundOfAttack3;
    audio.Play();

    yield return new WaitForSeconds(timeOfAttack3);

    attack3 = false;
  }
}
