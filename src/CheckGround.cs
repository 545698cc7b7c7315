using UnityEngine;

/// <summary>
/// Goes on the ball. MovingBall pushes only while checkground is true, that is while the ball
/// touches the plank.
/// </summary>
public class CheckGround : MonoBehaviour
{
    public static bool checkground;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        checkground = true;
    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        checkground = false;
    }
}
