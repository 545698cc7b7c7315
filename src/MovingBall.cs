/*
 * Pushes a ball sideways with a 2D rigidbody while the player drags, hovers over or holds the
 * pointer on this object, and plays a sound with each push. OnDrag, OnMouseEnter and Update all
 * run the same steps. Each checks the static CheckGround.checkground flag, plays the clip, then
 * picks a force from the z rotation of woodangle and applies it to xball in the set direction.
 * OnPointerDown and OnPointerUp set checkmousedown, so Update repeats the push every frame while
 * the pointer is held. The three copies of the logic match, so a change to the bands or forces
 * must be made in all three.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Sets the sign of the push: LEFT uses negative x forces and velocity, RIGHT uses positive ones.
/// </summary>
public enum Directions
{
    LEFT,
    RIGHT
}

/// <summary>
/// The drag and pointer handlers are called by the EventSystem, so they fire only when the scene
/// has an EventSystem and a raycaster that can hit this object; OnMouseEnter instead needs a
/// collider on it.
/// </summary>
public class MovingBall : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// The object whose Rigidbody2D is pushed; GetComponent is called on every push, so this object
    /// must carry a Rigidbody2D.
    /// </summary>
    [SerializeField] private GameObject xball;
    [SerializeField] private Directions dir;
    /// <summary>
    /// Size of the full push in the near-level band; with the default 10 the force is (-10, 0) for
    /// LEFT or (10, 0) for RIGHT.
    /// </summary>
    public float xforce = 10f;
    public float yforce = 10f;

    /// <summary>
    /// Unity reports its local z rotation in degrees from 0 up to 360, so a tilt the other way
    /// shows up near 360; this is why each band has a high mirror, such as 320 to 325.
    /// </summary>
    public GameObject woodangle;
    /// <summary>
    /// Fetched from this same GameObject in Awake, so an AudioSource must sit beside this script.
    /// </summary>
    AudioSource movingsound;
    public AudioClip movingclip;

    /// <summary>
    /// True between OnPointerDown and OnPointerUp; Update pushes only while it is set.
    /// </summary>
    bool checkmousedown;

    /// <summary>
    /// Awake runs before any pointer event, so movingsound is ready by the first push.
    /// </summary>
    private void Awake()
    {
        checkmousedown = false;
        movingsound = gameObject.GetComponent<AudioSource>();
    }
    public void OnDrag(PointerEventData eventData)
    {
        float x = 0.0f;
        float y = 0.0f;
        // Nothing happens, not even the sound, unless the static flag on CheckGround is true at
        // the moment of the event.
        if (CheckGround.checkground == true)
        {
            // The clip plays before the band is chosen, so it sounds even when the push is only
            // 0.001.
            movingsound.PlayOneShot(movingclip);
            switch (dir)
            {
                case Directions.LEFT:
                    {
                        float tilt = woodangle.transform.localEulerAngles.z;
                        // The push weakens as the tilt grows. At 37 or 322 the force is -2.5, at 33
                        // or 327 it is -7.5, and past 40 either way it is only -0.001. All
                        // comparisons are strict, so exactly 30, 35, 40, 320, 325 or 330 matches
                        // no band and falls through to the full push.
                        if (tilt > 40 && tilt < 320)
                        {
                            Vector2 v = new Vector2(-0.001f, 0);
                            xball.GetComponent<Rigidbody2D>().AddForce(v);
                        }
                        else if ((tilt > 35 && tilt < 40) || (tilt > 320 && tilt < 325))
                        {
                            Vector2 v = new Vector2(-2.5f, 0);
                            xball.GetComponent<Rigidbody2D>().AddForce(v);
                        }
                        else if ((tilt > 30 && tilt < 35) || (tilt > 325 && tilt < 330))
                        {
                            Vector2 v = new Vector2(-7.5f, 0);
                            xball.GetComponent<Rigidbody2D>().AddForce(v);
                        }
                        else
                        {
                            // Near-level case, for tilts below 30 or above 330. With xforce at 10,
                            // a tilt of 12 gives x = -10, so the force is (-10, 0).
                            x -= xforce;
                            Vector2 v = new Vector2(x, y);
                            xball.GetComponent<Rigidbody2D>().AddForce(v);
                            // The velocity is assigned directly, while AddForce only takes effect
                            // at the next physics step, so the ball enters that step moving at 200
                            // to the left and the force adds to that.
                            xball.GetComponent<Rigidbody2D>().velocity = new Vector2(-200, 0);
                        }
                        break;
                    }
                case Directions.RIGHT:
                    {
                        float tilt = woodangle.transform.localEulerAngles.z;
                        // Same bands as the LEFT case with the signs flipped: a tilt of 37 gives
                        // (2.5, 0), 327 gives (7.5, 0) and 100 gives (0.001, 0).
                        if (tilt > 40 && tilt < 320)
                        {
                            Vector2 v = new Vector2(0.001f, 0);
                            xball.GetComponent<Rigidbody2D>().AddForce(v);
                        }
                        else if ((tilt > 35 && tilt < 40) || (tilt > 320 && tilt < 325))
                        {
                            Vector2 v = new Vector2(2.5f, 0);
                            xball.GetComponent<Rigidbody2D>().AddForce(v);
                        }
                        else if ((tilt > 30 && tilt < 35) || (tilt > 325 && tilt < 330))
                        {
                            Vector2 v = new Vector2(7.5f, 0);
                            xball.GetComponent<Rigidbody2D>().AddForce(v);
                        }
                        else
                        {                            
                            x += xforce;
                            Vector2 v = new Vector2(x, y);
                            xball.GetComponent<Rigidbody2D>().AddForce(v);
                            // Mirror of the LEFT case: the velocity (200, 0) replaces whatever
                            // speed the ball had, including motion to the left.
                            xball.GetComponent<Rigidbody2D>().velocity = new Vector2(200, 0);
                        }
                        break;
                    }
                default:
                    {
                        xball.transform.Translate(Vector3.zero * Time.deltaTime);
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Unity calls this when the mouse moves onto this object's collider, so hovering alone pushes
    /// the ball once per entry; the body matches OnDrag.
    /// </summary>
    public void OnMouseEnter()
    {
        float x = 0.0f;
        float y = 0.0f;
        // The same ground check as in OnDrag; if it fails, the hover does nothing.
        if (CheckGround.checkground == true)
        {
            movingsound.PlayOneShot(movingclip);
            switch (dir)
            {
                case Directions.LEFT:
                    {
                        float tilt = woodangle.transform.localEulerAngles.z;
                        if (tilt > 40 && tilt < 320)
                        {
                            Vector2 v = new Vector2(-0.001f, 0);
                            xball.GetComponent<Rigidbody2D>().AddForce(v);
                        }
                        else if ((tilt > 35 && tilt < 40) || (tilt > 320 && tilt < 325))
                        {
                            Vector2 v = new Vector2(-2.5f, 0);
                            xball.GetComponent<Rigidbody2D>().AddForce(v);
                        }
                        else if ((tilt > 30 && tilt < 35) || (tilt > 325 && tilt < 330))
                        {
                            Vector2 v = new Vector2(-7.5f, 0);
                            xball.GetComponent<Rigidbody2D>().AddForce(v);
                        }
                        else
                        {
                            x -= xforce;
                            Vector2 v = new Vector2(x, y);
                            xball.GetComponent<Rigidbody2D>().AddForce(v);
                            xball.GetComponent<Rigidbody2D>().velocity = new Vector2(-200, 0);
                        }
                        break;
                    }
                case Directions.RIGHT:
                    {
                        float tilt = woodangle.transform.localEulerAngles.z;
                        if (tilt > 40 && tilt < 320)
                        {
                            Vector2 v = new Vector2(0.001f, 0);
                            xball.GetComponent<Rigidbody2D>().AddForce(v);
                        }
                        else if ((tilt > 35 && tilt < 40) || (tilt > 320 && tilt < 325))
                        {
                            Vector2 v = new Vector2(2.5f, 0);
                            xball.GetComponent<Rigidbody2D>().AddForce(v);
                        }
                        else if ((tilt > 30 && tilt < 35) || (tilt > 325 && tilt < 330))
                        {
                            Vector2 v = new Vector2(7.5f, 0);
                            xball.GetComponent<Rigidbody2D>().AddForce(v);
                        }
                        else
                        {
                            x += xforce;
                            Vector2 v = new Vector2(x, y);
                            xball.GetComponent<Rigidbody2D>().AddForce(v);
                            xball.GetComponent<Rigidbody2D>().velocity = new Vector2(200, 0);
                        }
                        break;
                    }
                default:
                    {
                        xball.transform.Translate(Vector3.zero * Time.deltaTime);
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Starts the held-push state that Update polls; no push is applied here.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        checkmousedown = true;        
    }
    /// <summary>
    /// Ends the held push, so the next Update skips the body.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        checkmousedown = false;
    }
    /// <summary>
    /// Applies the push once per rendered frame while the pointer is held, so the count follows
    /// frame rate: at 60 frames per second the ball gets 60 AddForce calls each second.
    /// </summary>
    private void Update()
    {
        if(checkmousedown == true)
        {
            float x = 0.0f;
            float y = 0.0f;
            if (CheckGround.checkground == true)
            {
                // PlayOneShot runs on every frame of the hold, so a long press starts a new copy
                // of the clip each frame, on top of any copies still playing.
                movingsound.PlayOneShot(movingclip);
                switch (dir)
                {
                    case Directions.LEFT:
                        {
                            // The tilt is read fresh each frame, so the push moves between bands
                            // as the wood rotates during a hold.
                            float tilt = woodangle.transform.localEulerAngles.z;
                            if (tilt > 40 && tilt < 320)
                            {
                                Vector2 v = new Vector2(-0.001f, 0);
                                xball.GetComponent<Rigidbody2D>().AddForce(v);
                            }
                            else if ((tilt > 35 && tilt < 40) || (tilt > 320 && tilt < 325))
                            {
                                Vector2 v = new Vector2(-2.5f, 0);
                                xball.GetComponent<Rigidbody2D>().AddForce(v);
                            }
                            else if ((tilt > 30 && tilt < 35) || (tilt > 325 && tilt < 330))
                            {
                                Vector2 v = new Vector2(-7.5f, 0);
                                xball.GetComponent<Rigidbody2D>().AddForce(v);
                            }
                            else
                            {
                                x -= xforce;
                                Vector2 v = new Vector2(x, y);
                                xball.GetComponent<Rigidbody2D>().AddForce(v);
                                xball.GetComponent<Rigidbody2D>().velocity = new Vector2(-200, 0);
                            }
                            break;
                        }
                    case Directions.RIGHT:
                        {
                            float tilt = woodangle.transform.localEulerAngles.z;
                            if (tilt > 40 && tilt < 320)
                            {
                                Vector2 v = new Vector2(0.001f, 0);
                                xball.GetComponent<Rigidbody2D>().AddForce(v);
                            }
                            else if ((tilt > 35 && tilt < 40) || (tilt > 320 && tilt < 325))
                            {
                                Vector2 v = new Vector2(2.5f, 0);
                                xball.GetComponent<Rigidbody2D>().AddForce(v);
                            }
                            else if ((tilt > 30 && tilt < 35) || (tilt > 325 && tilt < 330))
                            {
                                Vector2 v = new Vector2(7.5f, 0);
                                xball.GetComponent<Rigidbody2D>().AddForce(v);
                            }
                            else
                            {
                                x += xforce;
                                Vector2 v = new Vector2(x, y);
                                xball.GetComponent<Rigidbody2D>().AddForce(v);
                                xball.GetComponent<Rigidbody2D>().velocity = new Vector2(200, 0);
                            }
                            break;
                        }
                    default:
                        {
                            xball.transform.Translate(Vector3.zero * Time.deltaTime);
                            break;
                        }
                }
            }
        }
    }
}
