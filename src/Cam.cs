/*
 * Moves the game camera in LateUpdate, after other objects have moved: either an intro glide from
 * animation_point_cam to initial_point_cam, or a follow mode that tracks the player's racket and
 * turns toward the ball. The glide takes priority over following and ends once within 0.1 units of
 * the target. init restores the pose captured in Start, so Start must have run first.
 */
using UnityEngine;

public class Cam : MonoBehaviour
{
    //instantiate objects
    public Transform initial_point_cam;
    public Transform animation_point_cam;
    public Transform ball;
    public Transform racket_player;

    //private vars
    private bool showScoreBoard;
    private bool isFollowBall;
    private Transform xTransform;
    private Transform xTransformBall;
    private Transform xTransformRacket;
    private Vector3 old_point_cam;
    private Quaternion old_rotation_cam;
    private float distance = 1.5f;
    private float speedRotation = 1.5f;

    bool isAnimateCamera;

	void Start ()
    {
        xTransform = transform;
        xTransformBall = ball.transform;
        xTransformRacket = racket_player;

        old_point_cam = xTransform.position;
        old_rotation_cam = xTransform.rotation;
    }

    public void init()
    {
        // The lite version keeps the camera farther behind the racket.
        if(Global.isVersionLite)
        {
            distance = 1.9f;
        }

        setIsFollowBall(false);

        xTransform.position = old_point_cam;
        xTransform.rotation = old_rotation_cam;
    }

    public void setIsFollowBall(bool aIsFollowBall)
    {
        isFollowBall = aIsFollowBall;
    }

    public bool getIsFollowBall()
    {
        return isFollowBall;
    }

	void LateUpdate ()
    {
        if (isAnimateCamera)
        {
            xTransform.position = Vector3.Lerp(xTransform.position, initial_point_cam.position, Time.smoothDeltaTime);
            xTransform.rotation = Quaternion.Slerp(xTransform.rotation, initial_point_cam.rotation, Time.smoothDeltaTime * speedRotation / 2f);
        
            float distanceToStart = Vector3.Distance(xTransform.position, initial_point_cam.position);
            if (distanceToStart < 0.1f)
            {
                isAnimateCamera = false;
            }
        }
        else if (isFollowBall)
        {
            // Keeps its height and trails the racket by distance on z; a racket at x 0.5, z −2
            // with distance 1.5 gives a target of x 0.5, z −0.5.
            xTransform.position = Vector3.Lerp(xTransform.position, new Vector3(xTransformRacket.position.x, xTransform.position.y, xTransformRacket.position.z + distance), Time.smoothDeltaTime);
            // Turns only while the ball is on the smaller-z side of the camera, limited to ±15
            // degrees of yaw and ±3 of pitch around the starting rotation.
            if (xTransformBall.position.z < xTransform.position.z)
            {
                Quaternion _lookAt = Quaternion.LookRotation(xTransformBall.position - xTransform.position);
                float _y = Mathf.Clamp(_lookAt.eulerAngles.y, old_rotation_cam.eulerAngles.y - 15, old_rotation_cam.eulerAngles.y + 15);
                float _x = Mathf.Clamp(_lookAt.eulerAngles.x, old_rotation_cam.eulerAngles.x - 3, old_rotation_cam.eulerAngles.x + 3);

                xTransform.rotation = Quaternion.Slerp(xTransform.rotation, Quaternion.Euler(_x,
                    _y, xTransform.rotation.eulerAngles.z), Time.smoothDeltaTime * speedRotation);
            }
        }
	}
    
    public void AnimateIN()
    {
        AnimateCameraIN();
    }

    private void AnimateCameraIN()
    {
        // Snaps to the start of the glide; LateUpdate then eases it toward the initial point.
        xTransform.position = animation_point_cam.position;
        xTransform.rotation = animation_point_cam.rotation;
        isAnimateCamera = true;
    }
}
