using UnityEngine;

public class SegmentScript : MonoBehaviour {
    public Transform StartPosition;

    // Brings back the pieces that were used up on the segment's last pass.
    public void Activate()
    {
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(true);
        }
    }
}
