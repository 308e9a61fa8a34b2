/*
 * Drives a walking enemy that steps toward the object named Player, falls under a simple gravity,
 * stops on ground found by raycasts against two layer masks, and swings its limb objects
 * procedurally. Start caches the collider, sets initial values, computes ray spacing and calls
 * NextState, which uses reflection to start the coroutine named after the current state. Each
 * frame, WalkState picks a horizontal speed from the player's position, updates the vertical
 * speed, moves through Move and VerticalCol, and poses the limbs from one sine wave while moving.
 * Once state leaves Walk, the loop ends and NextState starts the next coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyAnim : MonoBehaviour {

    /// <summary>
    /// Rays are spread evenly across the collider's width; with the default of 1, a single ray
    /// starts at the bottom-left corner.
    /// </summary>
    public int RayCount = 1;
    public LayerMask LM;
    public LayerMask LM2;
    RaycastOrigins rayOrigins;

    /// <summary>
    /// Held by value in a field, so the limb.X assignments in WalkState change this enemy's data
    /// directly.
    /// </summary>
    public Limbs limb;

    /// <summary>
    /// Serializable, so the limb objects and tuning values can be set in the inspector.
    /// </summary>
    [System.Serializable]
    public struct Limbs
    {
        public GameObject RLegTop;
        public GameObject RLegBottom;
        public GameObject RArmTop;
        public GameObject RArmBottom;
        public GameObject LLegTop;
        public GameObject LLegBottom;
        public GameObject LArmTop;
        public GameObject LArmBottom;
        public GameObject Body;
        public GameObject Head;
        public GameObject Tail;
        public Color charColor;
        public float swaySpeed;
        public float upperLegAngle; // for tweaking RETURNING limb angle on upswings
        public float LowerRlegAngle;
        public float LowerLLegAngle;
        public float DeathTrajectoryY;
        public float DeathTrajectoryX;
        public bool Rforward;
        public bool Lforward;
        public float bodyTilt;

        public float LowerLegDirection;
        public float BodyDirection;

        /// <summary>
        /// Scales the upper-leg angle into the lower-leg angle while a lower leg is following the
        /// swing.
        /// </summary>
        public float LimbAngleModifier;
        /// <summary>
        /// Sets the world rotation of every limb except Body to identity.
        /// </summary>
        public void ResetLimbs()
        {
            RLegTop.transform.rotation = Quaternion.Euler(0, 0, 0);
            RLegBottom.transform.rotation = Quaternion.Euler(0, 0, 0);
            RArmTop.transform.rotation = Quaternion.Euler(0, 0, 0);
            RArmBottom.transform.rotation = Quaternion.Euler(0, 0, 0);
            LLegTop.transform.rotation = Quaternion.Euler(0, 0, 0);
            LLegBottom.transform.rotation = Quaternion.Euler(0, 0, 0);
            LArmTop.transform.rotation = Quaternion.Euler(0, 0, 0);
            LArmBottom.transform.rotation = Quaternion.Euler(0, 0, 0);
            Head.transform.rotation = Quaternion.Euler(0, 0, 0);
            Tail.transform.rotation = Quaternion.Euler(0, 0, 0);
        }
    }

    private void UpdateRaycastOrigins()
    {

        Bounds bounds = enemyCollider.bounds;
        // Expand(-0.04) shrinks the box by skinWidth on each side, so rays begin just inside the
        // collider.
        bounds.Expand(skinWidth * -2);
        rayOrigins.bottomLeft = new Vector2(bounds.min.x, bounds.min.y);
    }
    private void CalculateRaySpacing()
    {

        Bounds bounds = enemyCollider.bounds;
        bounds.Expand(skinWidth * -2);

        // Spacing over RayCount - 1 gaps puts the first and last rays on the edges: a 1.0-wide
        // collider shrinks to 0.96, and 3 rays sit 0.48 apart. Max keeps RayCount 1 from dividing
        // by zero.
        RaySpacing = bounds.size.x / Mathf.Max(RayCount - 1, 1);
    }

    public struct CollisionInfo
    {
        public bool below;
        public void Reset()
        {
            below = false;
        }
    }

    // Use this for initialization
    void Start () {
        enemyCollider = GetComponent<BoxCollider2D>();
        // Walk must be set before NextState, which looks up the coroutine by this name. The
        // DeathTrajectoryY and bodyTilt values set here replace the inspector values.
        state = State.Walk;
        YDirection = 0;
        limb.DeathTrajectoryY = .15f;
        limb.bodyTilt = -15;
        // Reads enemyCollider's bounds, so the collider has to be fetched first.
        CalculateRaySpacing();

        // Found by name, so the scene must hold an object called Player; FacingDirection reads its
        // position every frame.
        player = GameObject.Find("Player");
        NextState();
    }

    public BoxCollider2D enemyCollider;
    CollisionInfo CI;

    void DrawRays()
    {
        for (int i = 0; i < RayCount; i++)
        {
            Debug.DrawRay(rayOrigins.bottomLeft + Vector2.right * RaySpacing * i , Vector2.up * -2, Color.green);
        }
    }

    private void VerticalCol(ref Vector3 V)
    {
        // This local holds the sign of V.y and hides the field of the same name. Mathf.Sign
        // returns 1 for 0, so a frame with no vertical step casts upward.
        float YDirection = Mathf.Sign(V.y);
        // Ray reach is this frame's vertical step plus the skin, because the origins start
        // skinWidth inside the collider.
        float RayLength = Mathf.Abs(V.y) + skinWidth;

        for (int i = 0; i < RayCount; i++)
        {
            Vector2 rayOrigin = rayOrigins.bottomLeft;
            // Origins are shifted by V.x, so rays test where the enemy will be after this frame's
            // horizontal move.
            rayOrigin += Vector2.right * (RaySpacing * i + V.x);
            RaycastHit2D hit = Physics2D.Raycast(rayOrigin, Vector2.up * YDirection, RayLength, LM);
            // A hit clips the step so the enemy stops at the surface. Shortening RayLength means
            // later rays act only on a closer hit.
            if (hit)
            {
                V.y = (hit.distance - skinWidth) * YDirection;
                RayLength = hit.distance;
            }
            else
            {
                // LM2 is tried only when LM has no hit along the same ray.
                hit = Physics2D.Raycast(rayOrigin, Vector2.up * YDirection, RayLength, LM2);
                if (hit)
                {
                    V.y = (hit.distance - skinWidth) * YDirection;
                    RayLength = hit.distance;
                }

            }
        }


    }
    /// <summary>
    /// Takes a per-frame displacement tuned for 60 fps. deltaTime * 60 is 1 at 60 fps and 2 at 30
    /// fps, so a speed of 0.03 covers about 1.8 units per second either way.
    /// </summary>
    public void Move(Vector3 V)
    {
        CI.Reset();

        // Origins are refreshed first because the collider has moved since the last frame.
        UpdateRaycastOrigins();
        VerticalCol(ref V);

        transform.Translate(V * Time.deltaTime * 60);
    }

    float JumpCounter;

    public float TranslteDirection;

    private float RaySpacing;

    /// <summary>
    /// Sets velocityx to ±0.03 when the player is more than 0.8 units to either side in this
    /// object's local space, else 0. JumpCounter only builds while standing still, and there it
    /// gains deltaTime twice per frame. The jump (YDirection 1) therefore comes after about 2.5 s
    /// of standing, and any horizontal move resets it.
    /// </summary>
    public void FacingDirection(ref float velocityx)
    {
        
        JumpCounter += Time.deltaTime;
        Vector3 relativePosition = transform.InverseTransformPoint(player.transform.position);
        if (relativePosition.x < -0.8f)
        {
            velocityx = -.03f;
            JumpCounter = 0;
        }
        else if (relativePosition.x > 0.8f)
        {
            velocityx = .03f;
            JumpCounter = 0;
        }
        else
        {
            velocityx = 0;
            JumpCounter += Time.deltaTime;
            if (JumpCounter > 5)
            {
                Debug.Log("JUMP!");
                JumpCounter = 0;
                YDirection = 1;
            }
        }
        // Zero speed is not positive, so a standing enemy faces 180 (mirrored about Y).
        limb.BodyDirection = (velocityx > 0) ? 0 : 180;
        limb.LowerLegDirection = (velocityx > 0) ? 0 : 180;
    }

    public GameObject player;
    private IEnumerator WalkState()
    {
        while (state == State.Walk)
        {
            // TranslteDirection is written through ref, so it holds this frame's horizontal speed
            // for Move and for the leg check.
            FacingDirection(ref TranslteDirection);
            // Gravity subtracts 0.08 per frame only while above -0.2. After a jump at 1, the speed
            // reaches about -0.2 in 15 frames and then stays between -0.28 and -0.2. Collisions
            // clip only the step passed to Move, not this field.
            if (YDirection > -0.2f)
            {
                YDirection -= 0.08f;
            }
            Move(new Vector3(TranslteDirection, YDirection, 0));
            DrawRays();
            // Limbs are posed only while moving; a standing enemy keeps its last pose.
            if (TranslteDirection != 0)
            {
                //move spider-like legs
                limb.swaySpeed = 7f;

                // One sine drives every limb: 7 rad/s gives a stride about every 0.9 s, and
                // upperLegAngle spans -45..45.
                limb.upperLegAngle = Mathf.Sin(Time.time * limb.swaySpeed ) * 45;
                // Lower arms sit at 60 degrees and counter-swing by half the angle.
                limb.RArmBottom.transform.rotation = Quaternion.Euler(0, limb.BodyDirection, 60 - limb.upperLegAngle/2);
                limb.LArmBottom.transform.rotation = Quaternion.Euler(0, limb.BodyDirection, 60 + limb.upperLegAngle / 2);

                limb.RLegTop.transform.rotation = Quaternion.Euler(0, limb.BodyDirection, limb.upperLegAngle);
                limb.LLegTop.transform.rotation = Quaternion.Euler(0, limb.BodyDirection, -limb.upperLegAngle);
                // Upper arms rest at 10 degrees (-80 + 90) and swing by the full angle, in
                // opposite directions.
                limb.LArmTop.transform.rotation = Quaternion.Euler(0, limb.BodyDirection, -80 + limb.upperLegAngle + 90);
                limb.RArmTop.transform.rotation = Quaternion.Euler(0, limb.BodyDirection, -80 - limb.upperLegAngle + 90);
                // At upperLegAngle 45, the tail sits at -47.5 and the head at about 6.4.
                limb.Tail.transform.rotation = Quaternion.Euler(0, limb.BodyDirection, limb.upperLegAngle / 2 - 70);
                limb.Head.transform.rotation = Quaternion.Euler(0, limb.BodyDirection, limb.upperLegAngle / 7);

                limb.Body.transform.rotation = Quaternion.Euler(0, limb.BodyDirection, limb.bodyTilt);

                // The right lower leg works as a latch. On the backswing it follows upper ×
                // LimbAngleModifier in world space until the angle passes -40. Then Rforward locks
                // the current value, which is held in local space.
                if (limb.upperLegAngle < 0)
                {
                    if (limb.Rforward)
                    {
                        limb.RLegBottom.transform.localRotation = Quaternion.Euler(0, 0, limb.LowerRlegAngle);
                    }
                    else if (limb.upperLegAngle < -40)
                    {
                        limb.Rforward = true;
                        limb.LowerRlegAngle = limb.upperLegAngle * limb.LimbAngleModifier;
                        limb.RLegBottom.transform.localRotation = Quaternion.Euler(0, 0, limb.LowerRlegAngle);
                    }
                    else
                    {
                        limb.RLegBottom.transform.rotation = Quaternion.Euler(0, limb.LowerLegDirection, limb.upperLegAngle * limb.LimbAngleModifier);
                    }
                }
                else
                {
                    // On the forward swing, a latched leg passes its stored angle through
                    // SmoothDamp toward the upper-leg angle and unlatches past 40. An unlatched
                    // leg copies the upper angle in world space.
                    if (limb.Rforward)
                    {
                        limb.LowerRlegAngle = Mathf.SmoothDamp(limb.LowerRlegAngle, limb.upperLegAngle, ref limb.LowerRlegAngle, .05f);
                        limb.RLegBottom.transform.localRotation = Quaternion.Euler(0, 0, limb.LowerRlegAngle);
                        if (limb.upperLegAngle > 40)
                        {
                            limb.Rforward = false;
                        }
                    }
                    else
                    {
                        limb.RLegBottom.transform.rotation = Quaternion.Euler(0, limb.LowerLegDirection, limb.upperLegAngle);
                    }
                }

                // The left lower leg mirrors the right: it latches past +40, holds, SmoothDamps
                // toward the negated angle and releases past -40, with the modifier sign flipped.
                if (limb.upperLegAngle > 0)
                {
                    if (limb.Lforward)
                    {
                        limb.LLegBottom.transform.localRotation = Quaternion.Euler(0, 0, limb.LowerLLegAngle);
                    }
                    else if (limb.upperLegAngle > 40)
                    {
                        limb.Lforward = true;
                        limb.LowerLLegAngle = limb.upperLegAngle * -limb.LimbAngleModifier;
                        limb.LLegBottom.transform.localRotation = Quaternion.Euler(0, 0, limb.LowerLLegAngle);
                    }
                    else
                    {
                        limb.LLegBottom.transform.rotation = Quaternion.Euler(0, limb.LowerLegDirection, limb.upperLegAngle * -limb.LimbAngleModifier);
                    }
                }
                else
                {
                    if (limb.Lforward)
                    {
                        limb.LowerLLegAngle = Mathf.SmoothDamp(limb.LowerLLegAngle, -limb.upperLegAngle, ref limb.LowerLLegAngle, .05f);
                        limb.LLegBottom.transform.localRotation = Quaternion.Euler(0, 0, limb.LowerLLegAngle);
                        if (limb.upperLegAngle < -40)
                        {
                            limb.Lforward = false;
                        }
                    }
                    else
                    {
                        limb.LLegBottom.transform.rotation = Quaternion.Euler(0, limb.LowerLegDirection, -limb.upperLegAngle);
                    }
                }
            }
            // Each pass of the loop yields for one frame.
            yield return 0;
        }
        // Reached only after state leaves Walk; it hands control to the coroutine for the new
        // state.
        NextState();
    }


    void NextState()
    {

        // Walk becomes WalkState. Each State value needs a parameterless private instance method
        // of that name returning IEnumerator, or GetMethod returns null and the Invoke call
        // throws.
        string methodName = state.ToString() + "State";
        System.Reflection.MethodInfo info =
            GetType().GetMethod(methodName,
                                System.Reflection.BindingFlags.NonPublic |
                                System.Reflection.BindingFlags.Instance);
        StartCoroutine((IEnumerator)info.Invoke(this, null));
    }

    struct RaycastOrigins
    {
        public Vector2 bottomLeft;
    }
    /// <summary>
    /// Inset of the ray origins from the collider's edges, in world units.
    /// </summary>
    const float skinWidth = .02f;

    public State state;
    float YDirection;
    /// <summary>
    /// Each member's name plus "State" names the coroutine method that NextState starts.
    /// </summary>
    public enum State
    {
        Walk
    }

}
