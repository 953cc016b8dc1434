/*
 * Plays back a recorded motion on a character. AssignPath copies positions, facing flags and
 * vertical speeds from a RecordMotion, and ReplayForwards or ReplayBackwards turn off physics and
 * player control and pick the starting index. Each Update moves the object toward the current
 * point, steps the index on arrival, and sets facing and animator values from the recorded data at
 * that index. When the index runs past either end, StopReplay hands control back, resets facing
 * and animator settings, and raises the finished flag for that direction. Start must run before a
 * replay begins, because it caches the transform.
 */
using UnityEngine;

public class ReplayPath : MonoBehaviour {
    public float forwardSpeed = 0.5f;
    public float backwardSpeed = 1;
    /// <summary>
    /// 1 plays the path forwards and -1 backwards; it also picks the speed and which finished flag
    /// is set at the end.
    /// </summary>
    private int replayDirection = 1;
    public bool backwardsFinished = false;
    public bool forwardsFinished = false;

    Vector3[] path = { };
    bool[] flips = { };
    /// <summary>
    /// flips and vSpeeds are read at the same index as path, so they are expected to be as long as
    /// path.
    /// </summary>
    float[] vSpeeds = { };

    private Transform _transform;
    int currentTarget;
    bool replay = false;

    private Animator animator;
    private Rigidbody2D rigidBody;

    private UnitySampleAssets._2D.PlatformerCharacter2D characterController;
    private UnitySampleAssets._2D.Platformer2DUserControl userController;

    bool isMoving;
    bool inAir;
    bool facingRight;

    private Vector3 previousPosition;


	// Use this for initialization
	void Start () {
        _transform = transform;

        animator = GetComponent<Animator>();
        rigidBody = GetComponent<Rigidbody2D>();

        characterController = GetComponent<UnitySampleAssets._2D.PlatformerCharacter2D>();
        userController = GetComponent<UnitySampleAssets._2D.Platformer2DUserControl>();
	}
	
	// Update is called once per frame
	void Update () {
        float speed = replayDirection == 1 ? forwardSpeed : backwardSpeed;
       
        if (replay && path.Length > 0) {
            
            // The index only advances once the object sits exactly on its target, which
            // MoveTowards gives when the remaining distance is within one step.
            if (_transform.position == path[currentTarget]) {
                if (replayDirection == 1) {
                    currentTarget++;
                }

                if (replayDirection == -1) {
                    currentTarget--;
                }
            }

            if (currentTarget > path.Length - 1 || currentTarget < 0) {
                StopReplay();
                return;
            }

            // For example, forwardSpeed 0.5 at a deltaTime of 0.02 moves the object 0.01 units
            // this frame.
            var step = speed * Time.deltaTime;

            if (_transform.position != path[currentTarget]) {
                _transform.position = Vector3.MoveTowards(_transform.position, path[currentTarget], step);
            }

            if (flips.Length > 0) {
                Flip(flips[currentTarget]);
            }

            if (previousPosition != _transform.position) {
                isMoving = true;
            } else {
                isMoving = false;
            }

            if (vSpeeds.Length > 0) {
                // A recorded vertical speed more than 0.01 away from zero counts as airborne, so
                // values within 0.01 of zero read as grounded.
                if (Mathf.Abs(vSpeeds[currentTarget]) > 0.01f) {
                    inAir = true;
                } else {
                    inAir = false;
                }
            }

            previousPosition = _transform.position;
            // Moving on the ground sets Speed 1, airborne passes on the recorded vertical speed,
            // and anything else sets the idle values.
            if (isMoving && inAir == false) {
                animator.SetBool("Ground", true);

                animator.SetFloat("Speed", 1);

                animator.SetFloat("vSpeed", 0);

            }
            else if (inAir && vSpeeds.Length > 0) {
                animator.SetBool("Ground", false);

                animator.SetFloat("Speed", 0);

                animator.SetFloat("vSpeed", vSpeeds[currentTarget]);
            } else {
                animator.SetBool("Ground", true);

                animator.SetFloat("vSpeed", 0);

                animator.SetFloat("Speed", 0);
            }
        }
	}
     
    void Flip(bool _facingRight) {
        // The x scale is only negated when the requested facing differs from the cached one, so
        // repeated calls with the same value do nothing.
        if (facingRight != _facingRight) {
            Vector3 theScale = transform.localScale;
            theScale.x *= -1;
            transform.localScale = theScale;

            facingRight = _facingRight;
        }
    }

    public void ReplayForwards() {
        DisableWhilePlayback();
        replayDirection = 1;
        replay = true;
        forwardsFinished = false;
        currentTarget = 0;

        if (flips.Length > 0) {
            // Sets the cached facing to the first recorded frame without touching the scale, so
            // Flip does not turn the sprite on the first frame.
            facingRight = flips[0];
        }

        if (animator != null) {
            animator.speed = 0.5f;
        }
        previousPosition = _transform.position;
    }

    public void ReplayBackwards() {
        DisableWhilePlayback();
        replayDirection = -1;
        backwardsFinished = false;
        replay = true;
        // Starts at the last point; with an empty path this is -1, but Update skips all work while
        // path is empty.
        currentTarget = path.Length - 1;

        if (flips.Length > 0) {
             facingRight = flips[flips.Length - 1];
        }

        if (animator != null) {
            animator.SetBool("Reverse", true);
        }
        previousPosition = _transform.position;
    }

    public void AssignPath(RecordMotion motionRecorder) {
        path = motionRecorder.lstPositions.ToArray();
        flips = motionRecorder.lstFlips.ToArray();
        vSpeeds = motionRecorder.lstVSpeed.ToArray();
    }

    private string GetAnimNameByIndex(int index) {
        switch (index) {
            case 1:
                return "Idle";
            case 2:
                return "Walk";
            case 3:
                return "Jumping";
            case 4:
                return "Run";
            default:
                return "Idle";
        }
    }

    private void DisableWhilePlayback() {
        if (rigidBody != null) {
            rigidBody.isKinematic = true;
        }

        if (characterController != null) {
            characterController.enabled = false;
        }

        if (userController != null) {
            userController.enabled = false;
        }
    }

    private void EnableAfterPlayback() {
        if (rigidBody != null) {
            rigidBody.isKinematic = false;
        }

        if (characterController != null) {
            characterController.enabled = true;
        }

        if (userController != null) {
            userController.enabled = true;
        }

    }

    private void ResetStateAfterPlayback() {
        replay = false;
        EnableAfterPlayback();
        // Returns to the right-facing state, negating the x scale if the cached facing is left.
        Flip(true);

        if (animator != null) {
            animator.speed = 1;
            animator.SetBool("Reverse", false);
        }

        // replayDirection still holds the direction just played, so exactly one finished flag is
        // raised.
        if (replayDirection == -1) {
            backwardsFinished = true;
        }

        if (replayDirection == 1) {
            forwardsFinished = true;
        }
    }

    public void StopReplay() {
        ResetStateAfterPlayback();
        replay = false;
    }
}
