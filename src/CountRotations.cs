/*
 * Adds up the signed yaw change of the forward vector, flattened to the ground plane, every frame
 * and reports it as whole turns.
 */
using UnityEngine;

public class CountRotations : MonoBehaviour {

    public int nrOfRotations {
        // Rounds toward zero, so 750 degrees gives 2 and -400 gives -1.
        get { return (int)totalRotation / 360; }
    }

    float totalRotation;
    Vector3 lastPoint;

    void Start()
    {
        lastPoint = transform.TransformDirection(Vector3.forward);
        lastPoint.y = 0; // flatten
    }

    void Update()
    {
        Vector3 current = transform.TransformDirection(Vector3.forward);
        current.y = 0; // flatten
        float angle = Vector3.Angle(lastPoint, current);
        if (Vector3.Cross(lastPoint, current).y < 0)
            angle *= -1;
        totalRotation += angle;

        lastPoint = current;
    }
}
