/*
 * Turns the transform from mouse input, relative to the rotation captured in StartScript. The axes
 * field picks one of three modes: yaw and pitch, yaw only, or pitch only. The summed angles are
 * kept in rotationX and rotationY and are limited by ClampAngle every frame. Only the pitch-only
 * mode honours Pausee.InvertY and adds the shared static offsetY.
 */
using UnityEngine;

public class MouseLook : MonoBehaviour
{
    public MPRotationAxes axes = MPRotationAxes.MouseXAndY;
    public float sensitivityX = 6;
    public float sensitivityY = 6;
    public float normalSX = 6;
    public float normalSY = 6;
    public float minimumX = -360;
    public float maximumX = 360;
    public float minimumY = -60;
    public float maximumY = 60;
    public float rotationX = 0;
    public float rotationY = 0;
    [System.NonSerialized]
    public static float offsetY = 0;
    private Quaternion lastRotation;
    public Quaternion originalRotation;

    public void Update()
    {
        Quaternion xxz = new Quaternion();
        Quaternion yyz = new Quaternion();

        if (axes == MPRotationAxes.MouseXAndY)
        {
            rotationX += Input.GetAxis("Mouse X") * sensitivityX;
            rotationY += Input.GetAxis("Mouse Y") * sensitivityY;

            rotationX = ClampAngle(rotationX, minimumX, maximumX);
            rotationY = ClampAngle(rotationY, minimumY, maximumY);

            yyz = Quaternion.AngleAxis(rotationX, Vector3.up);
            xxz = Quaternion.AngleAxis(rotationY, Vector3.left);
            // Yaw about the up axis is applied before pitch about the left axis, both on top of
            // originalRotation, so the pitch happens in the already-yawed frame.
            transform.localRotation = originalRotation * yyz * xxz;
        }
        else if (axes == MPRotationAxes.MouseX)
        {
            rotationX += Input.GetAxis("Mouse X") * sensitivityX;
            rotationX = ClampAngle(rotationX, minimumX, maximumX);

            yyz = Quaternion.AngleAxis(rotationX, Vector3.up);
            transform.localRotation = originalRotation * yyz;
        }
        else
        {
            // offsetY is added every frame in both branches, so a non-zero value keeps shifting
            // the pitch until StartScript resets it.
            if (Pausee.InvertY)
            { rotationY -= Input.GetAxis("Mouse Y") * sensitivityY / 1; rotationY += offsetY; }
            else
                rotationY += Input.GetAxis("Mouse Y") * sensitivityY / 1 + offsetY;
            rotationY = ClampAngle(rotationY, minimumY, maximumY);

            xxz = Quaternion.AngleAxis(rotationY, Vector3.left);
            transform.localRotation = originalRotation * xxz;
        }
    }

    public void Start()
    {
        StartScript();
    }

    public void StartScript()
    {
        // Make the rigid body not change rotation
        if (rigidbody)
            rigidbody.freezeRotation = true;
        // Every later rotation is built from this base, so calling StartScript again re-bases the
        // look and clears offsetY for all instances.
        originalRotation = transform.localRotation;
        offsetY = 0;
    }

    public static float ClampAngle(float angle, float min, float max)
    {
        // Wraps by a single 360 step before clamping: 370 with limits -360..360 becomes 10, and
        // -400 with limits -60..60 becomes -40, which is already inside the range.
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }
}
