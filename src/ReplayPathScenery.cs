/*
 * Replays a recorded list of positions on a simple object, moving it toward each point in turn at
 * the speed for the current direction. AssignPath copies the positions from a RecordMotionScenery.
 * A Replay method makes the body kinematic and sets the starting index, and Update steps through
 * the points until the index leaves the array.
 */
using UnityEngine;

//This class is for smaller objects, like box or barrel
public class ReplayPathScenery : MonoBehaviour {
    public float forwardSpeed = 0.5f;
    public float backwardSpeed = 1;
    private int replayDirection = 1;

    Vector3[] path = { };

    private Transform _transform;
    int currentTarget;
    bool replay = false;
    private Rigidbody2D rigidBody;


    // Use this for initialization
    void Start() {
        _transform = transform;
        rigidBody = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update() {
        float speed = replayDirection == 1 ? forwardSpeed : backwardSpeed;

        if (replay && path.Length > 0) {

            if (_transform.position == path[currentTarget]) {
                if (replayDirection == 1) {
                    currentTarget++;
                }

                if (replayDirection == -1) {
                    currentTarget--;
                }
            }

            // Past either end the replay stops and the body goes back to dynamic physics; unlike
            // the character replay, no finished flag is raised.
            if (currentTarget > path.Length - 1 || currentTarget < 0) {
                replay = false;
                EnableAfterPlayback();
                return;
            }

            var step = speed * Time.deltaTime;

            _transform.position = Vector3.MoveTowards(_transform.position, path[currentTarget], step);
        }
    }

    public void ReplayForwards() {
        DisableWhilePlayback();
        replayDirection = 1;
        replay = true;
        if (rigidBody != null) {
            rigidBody.isKinematic = true;
        }
        currentTarget = 0;
    }

    public void ReplayBackwards() {
        DisableWhilePlayback();
        replayDirection = -1;
        replay = true;
        // With an empty path this is -1, which does no harm because Update does nothing while path
        // is empty.
        currentTarget = path.Length - 1;
    }

    public void AssignPath(RecordMotionScenery motionRecorder) {
        path = motionRecorder.lstPositions.ToArray();

    }

    private void DisableWhilePlayback() {
        if (rigidBody != null) {
            rigidBody.isKinematic = true;
        }
    }

    private void EnableAfterPlayback() {
        if (rigidBody != null) {
            rigidBody.isKinematic = false;
        }

    }



}
