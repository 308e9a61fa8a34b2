/*
 * Holds the player's collider, which the game scene assigns when built.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {
    public BoxCollider2D playerCollider;
}
