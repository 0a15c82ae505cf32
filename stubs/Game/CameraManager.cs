// Stand-in for the gameplay camera rig: keeps which shot it is in and what it follows.
using UnityEngine;

public class CameraManager : MonoBehaviour
{
    public enum State
    {
        Batting,
        CloseupOfPlayer,
        FollowBall,
        FollowBallRotating,
        Freeze
    }

    public State state = State.Batting;

    private Pitcher playerInCloseup;
    private Ball ballFollowed;
    private Vector3 wallPosAndHeight;
    private float fCameraRelativeHitAngle;
    private bool bPullBackFartherThanNormal;

    public void SwitchToBattingMode()
    {
        state = State.Batting;
        playerInCloseup = null;
        ballFollowed = null;
    }

    public void SwitchToFreezeMode()
    {
        state = State.Freeze;
    }

    public void SwitchToCloseupOfPlayer(Pitcher player, bool bCutImmediately, bool bHoldOnPlayer)
    {
        state = State.CloseupOfPlayer;
        playerInCloseup = player;
    }

    public void FollowBall(Ball ball, Vector3 wallPosAndHeightAlongHit)
    {
        state = State.FollowBall;
        ballFollowed = ball;
        wallPosAndHeight = wallPosAndHeightAlongHit;
    }

    public void FollowBallWithCameraRotating(Ball ball, Vector3 wallPosAndHeightAlongHit, float fRelativeHitAngle, bool bAllowPullBackFartherThanNormal)
    {
        state = State.FollowBallRotating;
        ballFollowed = ball;
        wallPosAndHeight = wallPosAndHeightAlongHit;
        fCameraRelativeHitAngle = fRelativeHitAngle;
        bPullBackFartherThanNormal = bAllowPullBackFartherThanNormal;
    }
}
