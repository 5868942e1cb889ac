using UnityEngine;

public class RotateObject : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        Rotate();
    }
    void Rotate()
    {
        // Rotates one degree per frame, so spin speed depends on frame rate.
        transform.Rotate(-Vector3.up);
    }
}
