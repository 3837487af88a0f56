/*
 * Records the last awakened ball component in a static instance field.
 */
using UnityEngine;

public class BallPhysics : MonoBehaviour
{
    public static BallPhysics instance;

    private void Awake()
    {
        instance = this;
    }
}
