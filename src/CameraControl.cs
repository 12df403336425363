using UnityEngine;

public class CameraControl : MonoBehaviour
{
    public Transform target;                                     // Position that that camera will be following.
    private Vector3 goalPos;                                     // position the camera is moving towards.
    /// <summary>
    /// Negative z places the camera behind the target and above it.
    /// </summary>
    public Vector3 offset = new Vector3(0, 0.75f, -1.25f);      // the offset of the camera from the target, in the target's space
    public float moveSpeed = 4f;                                 // How fast the camera tracking the target position
    public float turnSpeed = 1f;                                 // How fast the camera tracking the rotation of target

    public void OverLookScence()
    {
        // The animation is stopped first so it cannot overwrite the placement below.
        animation.Stop();

        // Entering this state is what lets Update start following.
        GameState.SetCurrentState(GameState.State.GAME_START_READ_GO_STATE);

        SetStartPosition();
    }

    void SetStartPosition()
    {
        goalPos = target.position + target.TransformDirection(offset);
        transform.position = goalPos;

        Vector3 angle = target.eulerAngles;
        // The camera starts half a turn from the target's heading. Update then turns it toward
        // target.rotation.
        angle.y += 180;
        transform.eulerAngles = angle;
    }

    // Update is called once per frame
    void Update()
    {
        // In any other state the camera stays where it is.
        switch (GameState.GetCurrentState())
        {
            case GameState.State.GAME_START_READ_GO_STATE:
            case GameState.State.GAME_PlAY_STATE:
            case GameState.State.GAME_FINISH_BUFFER_STATE:
                 goalPos = target.position + target.TransformDirection(offset);
                 // Moves a fixed share of the remaining gap each frame, e.g. 4 / 60 ≈ 0.067 at 60
                 // fps.
                 transform.position = Vector3.Lerp(transform.position, goalPos, Time.deltaTime * moveSpeed);
                 transform.rotation = Quaternion.Lerp(transform.rotation, target.rotation, Time.deltaTime* turnSpeed);
                 
                 break;
        }
    }
}
