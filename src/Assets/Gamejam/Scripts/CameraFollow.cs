/*
 * Keeps the camera centred on a focus box that moves only when the player's collider pushes past
 * its edges, and pans five parallax layers by the same per-frame shift. Start finds the object
 * named Player, builds the box from its collider and fills the layer array. LateUpdate then
 * updates the box, places the camera at its centre at a fixed depth and passes the shift to each
 * layer. StartShake runs a short yaw wobble as a coroutine and afterwards restores the rotation
 * from initialCameraPos.
 */
using System.Collections;
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public PlayerController target;
    public Vector2 focusAreaSize;
    private float Zpos;
    /// <summary>
    /// A struct held in a field, so FA.Update changes it in place and center and MoveAmount carry
    /// over between frames.
    /// </summary>
    private FocusArea FA;
    public Parallax P1;
    public Parallax P2;
    public Parallax P3;
    public Parallax P4;
    public Parallax P5;

    private Parallax[] PArray = new Parallax[5];
    private bool isPlayerDead;
    private float counter;
    public Transform initialCameraPos;
    private float rotation;

    struct FocusArea
    {
        float left, right;
        float top, bottom;
        public Vector2 center;
        public Vector2 MoveAmount;

        /// <summary>
        /// The box is centred horizontally on the target, has its bottom at the target's feet
        /// (bounds.min.y) and reaches size.y upward.
        /// </summary>
        public FocusArea(Bounds targetBounds, Vector2 size)
        {
            left = targetBounds.center.x - size.x / 2;
            right = targetBounds.center.x + size.x / 2;
            bottom = targetBounds.min.y;
            top = targetBounds.min.y + size.y;
            center = new Vector2((left + right) / 2, (top + bottom) / 2);
            MoveAmount = Vector2.zero;
        }
        /// <summary>
        /// Shifts the box only by the overshoot. With left 0, right 4 and target min.x -0.5, shiftX
        /// is -0.5 and the box becomes -0.5..3.5. A target fully inside gives a zero MoveAmount.
        /// </summary>
        public void Update(Bounds targetBounds)
        {
            MoveAmount = Vector2.zero;
            float shiftX = 0;
            if (targetBounds.min.x < left)
            {
                shiftX = targetBounds.min.x - left;
            }
            else if (targetBounds.max.x > right)
            {
                shiftX = targetBounds.max.x - right;
            }
            left += shiftX;
            right += shiftX;
            //Top bottom
            float shiftY = 0;
            if (targetBounds.min.y < bottom)
            {
                shiftY = targetBounds.min.y - bottom;
            }
            else if (targetBounds.max.y > top)
            {
                shiftY = targetBounds.max.y - top;
            }
            top += shiftY;
            bottom += shiftY;
            MoveAmount.x = shiftX;
            MoveAmount.y = shiftY;
            center = new Vector2((left + right) / 2, (top + bottom) / 2);
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = new Color(1, 0, 0, .5f);
        Gizmos.DrawCube(FA.center, focusAreaSize);
    }

    // Use this for initialization
    void Start()
    {
        Zpos = -10f;
        // Camera depth is -10 minus WindowManager.CameraDistance, so a distance of 5 puts the
        // camera at z = -15.
        Zpos -= WindowManager.CameraDistance;
        target = GameObject.Find("Player").GetComponent<PlayerController>();
        FA = new FocusArea(target.playerCollider.bounds, focusAreaSize);
        PArray[0] = P1;
        PArray[1] = P2;
        PArray[2] = P3;
        PArray[3] = P4;
        PArray[4] = P5;
    }

    /// <summary>
    /// Runs after every Update call, so the box tracks where the player ended this frame. It sets
    /// only position, so a running shake's rotation is not overwritten.
    /// </summary>
    void LateUpdate()
    {
        FA.Update(target.playerCollider.bounds);
        Vector3 focusPosition = new Vector3(FA.center.x, FA.center.y, Zpos);
        transform.position = focusPosition;
        // Each of P1..P5 must be assigned, because every slot is dereferenced each frame.
        for (int i = 0; i < PArray.Length; i++)
        {
            PArray[i].Move(FA.MoveAmount.x, FA.MoveAmount.y);
        }
    }

    public void StartShake()
    {
        counter = 0;
        isPlayerDead = true;
        StartCoroutine(this.BeginShake());
    }

    public IEnumerator BeginShake()
    {
        yield return StartCoroutine(this.ShakeCamera());
        transform.rotation = initialCameraPos.transform.rotation;
    }

    public IEnumerator ShakeCamera()
    {
        while (counter < .5f)
        {
            Debug.Log("shaking");
            Debug.Log(rotation);
            // Sin gives -1..1, so the camera yaws at most one degree either way, for about 0.5 s
            // of frame time.
            rotation = Mathf.Sin(Time.time * 80.0f);
            transform.rotation = Quaternion.Euler(0, rotation, 0);
            counter += Time.deltaTime;
            yield return null;
        }
    }


}
