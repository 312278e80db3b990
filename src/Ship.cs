/*
 * Drives a rigidbody ship from player input each physics step and mirrors its orientation onto an
 * attitude indicator object. FixedUpdate reads three input axes, moves the centre of mass to COM,
 * then applies forward thrust and per-axis torque, which the Invert flags can flip. It then copies
 * angular velocity and Euler angles into the public fields. The getRoll and getHeading helpers use
 * a throwaway object to strip rotations off a copy.
 */
using UnityEngine;


public class Ship : MonoBehaviour
{
    public GameObject ADI;
    public GameObject COM;

    public float Force;
    /// <summary>
    /// The Range only limits the Inspector slider to -10..50; a negative Thrust pushes the body
    /// backward along its local z.
    /// </summary>
    [Range(-10, 50)]
    public float Thrust;

    public float TorqueY;
    public float TorqueP;
    public float TorqueR;

    public float RotationY;
    public float RotY;

    public float RotationP;
    public float RotP;

    public float RotationR;
    public float RotR;

    public bool InvertY;
    public bool InvertP;
    public bool InvertR;

    public bool SAS;


    Rigidbody rb;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    void Update()
    {
        
    }

    void FixedUpdate()
    {
        //Gets vector for keyboard input
        float Yaw = Input.GetAxis("Lateral");
        float Pitch = Input.GetAxis("Vertical");
        float Roll = Input.GetAxis("Horizontal");

        // This is reapplied every step, so moving COM at runtime changes the point the body turns
        // about.
        rb.centerOfMass = COM.transform.localPosition;

        //Thruster control
        if (Input.GetKeyUp(KeyCode.Space) || Input.GetButtonUp("Fire1"))

        {
            // Vector3.back times -Thrust points forward, so a release step doubles thrust: with
            // Thrust 20 this adds (0,0,20) on top of the (0,0,20) below.
            rb.AddRelativeForce(Vector3.back * -Thrust, ForceMode.Force);
        }
        rb.AddRelativeForce(Vector3.forward * Thrust);


        //Rotation
        if (InvertY)
        {
            rb.AddRelativeTorque(Vector3.down * Force * Yaw);
        }
        else
        {
            rb.AddRelativeTorque(Vector3.up * Force * Yaw);
        }

        if (InvertP)
        {
            rb.AddRelativeTorque(Vector3.left * Force * Pitch);
        }
        else
        {
            rb.AddRelativeTorque(Vector3.right * Force * Pitch);
        }

        if (InvertR)
        {
            rb.AddRelativeTorque(Vector3.forward * Force * Roll);
        }
        else
        {
            rb.AddRelativeTorque(Vector3.back * Force * Roll);
        }

        // rb.angularVelocity is world-space radians per second; P takes z and R takes x.
        TorqueY = rb.angularVelocity.y;
        TorqueP = rb.angularVelocity.z;
        TorqueR = rb.angularVelocity.x;

        RotationY = getHeading(transform);
        RotationP = getPan(transform);
        RotationR = getRoll(transform);

        RotY = transform.eulerAngles.y;
        RotP = transform.eulerAngles.z;
        RotR = transform.eulerAngles.x;

        ADI.transform.rotation = transform.rotation;
    }

    float getPan(Transform t)
    {
        return t.localEulerAngles.z;
    }

    float getRoll(Transform originalTransform)
    {
        // Destroy waits until the end of the frame, so t can still be read for the return value.
        GameObject parent = new GameObject();         // create a gameobject
        Transform t = parent.transform;               // get its transform

        t.localRotation = originalTransform.localRotation; // set the rotation
                                                           // unwind roll
        t.Rotate(0.0f, 0.0f, t.localEulerAngles.z * -1.0f);

        Destroy(parent);       // destroy the object
        return t.localEulerAngles.x;  // return the x euler angle
    }

    float getHeading(Transform originalTransform)
    {
        GameObject parent = new GameObject();         // create a gameobject
        Transform t = parent.transform;               // get its transform

        t.localRotation = originalTransform.localRotation; // set the rotation
                                                           // unwind roll
        t.Rotate(0.0f, 0.0f, t.localEulerAngles.z * -1.0f);
        // unwind tilt
        t.Rotate(t.localEulerAngles.x * -1.0f, 0.0f, 0.0f);


        Destroy(parent);       // destroy the object
        return t.localEulerAngles.y;  // return the y euler angle
    }
}
