/*
 * Drives a wheeled rigidbody from keyboard input through four WheelColliders. Start collects the
 * light and steering-wheel children, brakes the car and disables the component. Update handles
 * steering, the manual upshift and the light toggle. FixedUpdate turns wheel RPM into engine RPM
 * and torque, then calls the gear, throttle, stuck and flip checks in that order and sets the
 * engine sound. The state these methods share is accel, gearIndex and totalMotorTorque, which
 * getMoveSpeed and checkGear change between physics steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MyOwnCar : MonoBehaviour
{
    public float speed;
    public float turnSpeed;
    public Transform frontLeftWheel;
    public Transform frontRightWheel;
    public Transform backLeftWheel;
    public Transform backRightWheel;
    public int maxSteerAngle = 30;
    /// <summary>
    /// Gear 1 to 5 drive forward and -1 is reverse; it is also the time at which gearRatios is
    /// evaluated.
    /// </summary>
    public int gearIndex = 1;
    public AnimationCurve torqueCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
    public AnimationCurve gearRatios = AnimationCurve.Linear(0f, 0f, 1f, 1f);
    /// <summary>
    /// Forward speed in local space, in metres per second, which is negative when rolling
    /// backwards.
    /// </summary>
    public float veloZ;
    public float totalMotorTorque;
    /// <summary>
    /// Throttle from 0 to 1, ramped by getMoveSpeed at one unit per second.
    /// </summary>
    public float accel;
    public float resetTime = 4f;
    public float resetTimer;
    public float stuckTime = 4f;
    public float stuckTimer;
    /// <summary>
    /// Counts W or S presses while stationary; with stuckTimer it gates the stuck reset.
    /// </summary>
    public int stuckTouched;
    private Transform ratt;
    private float motorRPM;
    private int minRPM = 700;
    private float wheelRPM;
    private float finalDriveRatio = 4f;
    public AudioSource audioSource;
    public Transform carCamera;
    /// <summary>
    /// Forward speed in metres per second below which pressing W or S changes direction instead of
    /// braking.
    /// </summary>
    public float limit = 0.2f;
    public Transform[] llights;
    public UnityScript.Lang.Array lights = new UnityScript.Lang.Array();
    /// <summary>
    /// Time.time until which the engine sound may keep playing after torque drops.
    /// </summary>
    public float killEngine;
    public float killEngineSoundTimeout = 3f;
    /// <summary>
    /// Whether space was held at the last physics step, so neither its press nor its release is lost
    /// on a frame that runs no physics step.
    /// </summary>
    private bool handbrake;

    public virtual void Start()
    {
        // Lowering the centre of mass by 1 and moving it forward by 0.8 makes the car less likely
        // to roll.
        this.rigidbody.centerOfMass += new Vector3(0f, -1f, 0.8f);
        this.lights.Clear();
        // Enumerating a Transform yields only its direct children, so deeper objects named "Light"
        // or "Ratt" are not found.
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.transform);
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            if (!(current is Transform))
                current = RuntimeServices.Coerce(current, typeof (Transform));
            Transform child = (Transform) current;
            if (child.name == "Light")
            {
                this.lights.Add(child);
                UnityRuntimeServices.Update(enumerator, child);
                continue;
            }
            if (child.name == "Ratt")
            {
                this.ratt = child;
                UnityRuntimeServices.Update(enumerator, child);
            }
        }
        this.audioSource = (AudioSource) this.GetComponent(typeof (AudioSource));
        // With the brakes on and the component disabled, the car holds still and Update and
        // FixedUpdate stop running until the component is enabled again.
        this.Brake();
        this.enabled = false;
    }

    public virtual void Update()
    {
        this.veloZ = this.transform.InverseTransformDirection(this.rigidbody.velocity).z;
        // Converts metres per second to km/h; for example, 20 m/s gives 72.
        this.speed = this.rigidbody.velocity.magnitude * 3.6f;
        // Steering narrows with speed: at 60 km/h, 30 - 60/5 gives 18 degrees.
        this.turnSpeed = this.maxSteerAngle - this.speed / 5f;
        Vector3 rattAngles = this.ratt.localEulerAngles;
        rattAngles.x = 0f;
        this.ratt.localEulerAngles = rattAngles;
        rattAngles = this.ratt.localEulerAngles;
        rattAngles.z = 0f;
        this.ratt.localEulerAngles = rattAngles;
        // The steering wheel turns five times the wheel angle, for example -1 * 30 * 5 = -150
        // degrees at full left lock from rest, and it uses turnSpeed before the floor of 3 below
        // is applied.
        float steerRotation = Input.GetAxis("Horizontal") * this.turnSpeed * 5f;
        rattAngles = this.ratt.localEulerAngles;
        rattAngles.y = steerRotation;
        this.ratt.localEulerAngles = rattAngles;
        if (this.turnSpeed < 3f)
            this.turnSpeed = 3f;
        ((WheelCollider) this.frontLeftWheel.GetComponent(typeof (WheelCollider))).steerAngle = Input.GetAxis("Horizontal") * this.turnSpeed;
        ((WheelCollider) this.frontRightWheel.GetComponent(typeof (WheelCollider))).steerAngle = Input.GetAxis("Horizontal") * this.turnSpeed;
        // A manual upshift works only from gears 1 to 4 and restarts the throttle at 0.3;
        // checkGear can change the gear again in the next physics step.
        if (Input.GetButtonDown("T") && this.gearIndex >= 1 && this.gearIndex < 5)
        {
            ++this.gearIndex;
            this.accel = 0.3f;
        }
        else
        {
            // Nothing after the F check runs in a frame where T shifted up.
            if (!Input.GetButtonDown("F"))
                return;
            // The array is rebuilt from lights on every press, so both have the same length.
            this.llights = (Transform[]) this.lights.ToBuiltin(typeof (Transform));
            int index = 0;
            while (index < this.lights.length)
            {
                this.llights[index].active = !this.llights[index].active;
                ++index;
            }
        }
    }

    public virtual void FixedUpdate()
    {
        // Engine RPM is based on the mean RPM of all four wheels.
        this.wheelRPM = (((WheelCollider) this.backRightWheel.GetComponent(typeof (WheelCollider))).rpm + ((WheelCollider) this.backLeftWheel.GetComponent(typeof (WheelCollider))).rpm + ((WheelCollider) this.frontRightWheel.GetComponent(typeof (WheelCollider))).rpm + ((WheelCollider) this.frontLeftWheel.GetComponent(typeof (WheelCollider))).rpm) / 4;
        // For a mean wheel RPM of 300 and a gear ratio of 1, motorRPM is 700 + 300 * 4 * 1 = 1900.
        this.motorRPM = this.minRPM + this.wheelRPM * this.finalDriveRatio * this.gearRatios.Evaluate(this.gearIndex);
        this.totalMotorTorque = this.torqueCurve.Evaluate(this.motorRPM) * this.gearRatios.Evaluate(this.gearIndex) * this.finalDriveRatio * this.accel;
        // Only grounded wheels receive new torque; a wheel in the air keeps the motorTorque it was
        // last given.
        if (((WheelCollider) this.backLeftWheel.GetComponent(typeof (WheelCollider))).isGrounded)
            ((WheelCollider) this.backLeftWheel.GetComponent(typeof (WheelCollider))).motorTorque = this.totalMotorTorque / 4f;
        if (((WheelCollider) this.backRightWheel.GetComponent(typeof (WheelCollider))).isGrounded)
            ((WheelCollider) this.backRightWheel.GetComponent(typeof (WheelCollider))).motorTorque = this.totalMotorTorque / 4f;
        if (((WheelCollider) this.frontLeftWheel.GetComponent(typeof (WheelCollider))).isGrounded)
            ((WheelCollider) this.frontLeftWheel.GetComponent(typeof (WheelCollider))).motorTorque = this.totalMotorTorque / 4f;
        if (((WheelCollider) this.frontRightWheel.GetComponent(typeof (WheelCollider))).isGrounded)
            ((WheelCollider) this.frontRightWheel.GetComponent(typeof (WheelCollider))).motorTorque = this.totalMotorTorque / 4f;
        // Below 20 km/h any forward gear above 1 drops straight to 1, while reverse (-1) is left
        // alone.
        if (this.speed < 20f && this.gearIndex > 1)
            this.gearIndex = 1;
        this.checkGear();
        this.getMoveSpeed();
        this.Check_If_Car_Is_Stuck();
        this.Check_If_Car_Is_Flipped();
        if (!(this.audioSource != null))
            return;
        // Pitch rises 1.5 for every 1800 RPM above idle; at 1900 RPM it is 1 + 1200/1800 * 1.5 =
        // 2, and it is clamped between 1 and 10.
        this.audioSource.pitch = Mathf.Clamp((float) (1.0 + (double) (this.motorRPM - (float) this.minRPM) / (double) (2500 - this.minRPM) * 1.5), 1f, 10f);
        if (Mathf.Abs(this.totalMotorTorque) > 100f)
        {
            if (!this.audioSource.isPlaying)
                this.audioSource.Play();
            // Each step with strong torque pushes the stop time forward, so the sound fades out
            // only 3 seconds after torque last exceeded 100.
            this.killEngine = Time.time + this.killEngineSoundTimeout;
        }
        else
        {
            if (!this.audioSource.isPlaying || Time.time <= this.killEngine)
                return;
            this.audioSource.Stop();
        }
    }

    public virtual void Check_If_Car_Is_Stuck()
    {
        // The car counts as standing when its forward speed is within 0.05 m/s of zero; any faster
        // movement clears both counters.
        if (this.veloZ > -0.05f && this.veloZ < 0.05f)
        {
            this.stuckTimer += Time.deltaTime;
            if (Input.GetButtonDown("W") || Input.GetButtonDown("S"))
                ++this.stuckTouched;
            else if (Input.GetKeyDown(KeyCode.X))
            {
                // X shifts the car one unit along world x while it is standing.
                Debug.Log("!");
                float shiftedX = this.transform.position.x + 1f;
                Vector3 position = this.transform.position;
                position.x = shiftedX;
                this.transform.position = position;
            }
        }
        else
        {
            this.stuckTouched = 0;
            this.stuckTimer = 0.0f;
        }
        // A reset needs both more than stuckTime seconds standing and at least three W or S
        // presses in that time.
        if (this.stuckTimer <= this.stuckTime || this.stuckTouched < 3)
            return;
        this.stuckTimer = 0.0f;
        this.stuckTouched = 0;
        // LookRotation with the default world up turns the car to face its former right side,
        // upright, and the lift of 3 units clears the obstacle.
        this.transform.rotation = Quaternion.LookRotation(this.transform.right);
        this.transform.position += Vector3.up * 3f;
        this.rigidbody.velocity = Vector3.zero;
        this.rigidbody.angularVelocity = Vector3.zero;
        this.totalMotorTorque = 0;
    }

    public virtual void checkGear()
    {
        // Only the rear wheels decide the gear; gears -1 and 0 are never changed here.
        float rearRPM = (((WheelCollider) this.backRightWheel.GetComponent(typeof (WheelCollider))).rpm + ((WheelCollider) this.backLeftWheel.GetComponent(typeof (WheelCollider))).rpm) / 2f;
        // The upshift checks run in rising order, so one call can climb several gears; from gear 1
        // at 500 RPM it reaches 5.
        if (rearRPM > 250f && this.gearIndex == 1)
            ++this.gearIndex;
        if (rearRPM > 315f && this.gearIndex == 2)
            ++this.gearIndex;
        if (rearRPM > 405f && this.gearIndex == 3)
            ++this.gearIndex;
        if (rearRPM > 470f && this.gearIndex == 4)
            ++this.gearIndex;
        // Each downshift threshold is 10 RPM below the matching upshift, which stops the gear from
        // hunting. Because the checks run in rising gear order, at most one downshift happens per
        // call; for example, gear 4 at 200 RPM drops only to 3.
        if (rearRPM < 240f && this.gearIndex == 2)
            --this.gearIndex;
        if (rearRPM < 305f && this.gearIndex == 3)
            --this.gearIndex;
        if (rearRPM < 395f && this.gearIndex == 4)
            --this.gearIndex;
        if (rearRPM >= 460f || this.gearIndex != 5)
            return;
        --this.gearIndex;
    }

    public virtual void Check_If_Car_Is_Flipped()
    {
        // A roll angle between 60 and 280 degrees counts as tipped over, and the timer builds only
        // while that holds.
        if (this.transform.localEulerAngles.z > 60f && this.transform.localEulerAngles.z < 280f)
        {
            this.resetTimer += Time.deltaTime;
        }
        else
        {
            this.resetTimer = 0.0f;
        }
        if (this.resetTimer <= this.resetTime)
            return;
        this.FlipCar();
    }

    public virtual void FlipCar()
    {
        // Looking along the current forward with world up keeps the heading but removes roll and
        // pitch.
        this.transform.rotation = Quaternion.LookRotation(this.transform.forward);
        this.transform.position += Vector3.up * 1f;
        this.rigidbody.velocity = Vector3.zero;
        this.rigidbody.angularVelocity = Vector3.zero;
        this.resetTimer = 0.0f;
        this.totalMotorTorque = 0;
    }

    public virtual void getMoveSpeed()
    {
        // Holding W raises the throttle to full over one second and releases all brakes unless
        // space is held.
        if (Input.GetButton("W") && this.accel < 1f)
        {
            this.accel += 1f * Time.deltaTime;
            if (this.accel > 1f)
                this.accel = 1f;
            if (!Input.GetKey("space"))
            {
                ((WheelCollider) this.frontLeftWheel.GetComponent(typeof (WheelCollider))).brakeTorque = 0.0f;
                ((WheelCollider) this.frontRightWheel.GetComponent(typeof (WheelCollider))).brakeTorque = 0.0f;
                ((WheelCollider) this.backLeftWheel.GetComponent(typeof (WheelCollider))).brakeTorque = 0.0f;
                ((WheelCollider) this.backRightWheel.GetComponent(typeof (WheelCollider))).brakeTorque = 0.0f;
            }
        }
        // With neither W nor S held, the throttle decays at the same rate down to zero.
        if (!Input.GetButton("W") && this.accel > 0f && !Input.GetButton("S"))
        {
            this.accel -= 1f * Time.deltaTime;
            if (this.accel < 0f)
                this.accel = 0.0f;
        }
        // Pressing W in reverse while slower than limit selects gear 1; only the front brakes are
        // released, and the rear ones are cleared by the throttle branch above.
        if (Input.GetButton("W") && this.gearIndex == -1 && this.veloZ < this.limit)
        {
            ((WheelCollider) this.frontLeftWheel.GetComponent(typeof (WheelCollider))).brakeTorque = 0.0f;
            ((WheelCollider) this.frontRightWheel.GetComponent(typeof (WheelCollider))).brakeTorque = 0.0f;
            this.gearIndex = 1;
            this.accel = 0.0f;
        }
        // Pressing S while nearly stopped selects reverse, so holding S first brakes through the
        // check below and then reverses once veloZ falls under limit.
        if (Input.GetButton("S") && this.gearIndex != -1 && this.veloZ < this.limit)
        {
            ((WheelCollider) this.frontLeftWheel.GetComponent(typeof (WheelCollider))).brakeTorque = 0.0f;
            ((WheelCollider) this.frontRightWheel.GetComponent(typeof (WheelCollider))).brakeTorque = 0.0f;
            this.gearIndex = -1;
            this.accel = 0.0f;
        }
        if (Input.GetButton("S") && this.gearIndex == -1)
        {
            this.accel += 1f * Time.deltaTime;
            if (this.accel > 1f)
                this.accel = 1f;
            if (!Input.GetKey("space"))
            {
                ((WheelCollider) this.frontLeftWheel.GetComponent(typeof (WheelCollider))).brakeTorque = 0.0f;
                ((WheelCollider) this.frontRightWheel.GetComponent(typeof (WheelCollider))).brakeTorque = 0.0f;
                ((WheelCollider) this.backLeftWheel.GetComponent(typeof (WheelCollider))).brakeTorque = 0.0f;
                ((WheelCollider) this.backRightWheel.GetComponent(typeof (WheelCollider))).brakeTorque = 0.0f;
            }
        }
        // The service brake applies when pressing against the current direction of travel at or
        // above limit, or when W is held while torque is negative.
        if (Input.GetButton("S") && this.veloZ >= this.limit && this.gearIndex >= 0 || Input.GetButton("W") && this.veloZ >= this.limit && this.gearIndex == -1 || Input.GetButton("W") && this.totalMotorTorque < 0f)
        {
            this.accel = 0.0f;
            this.Brake();
        }
        // The handbrake grips the rear wheels ten times harder than the front; releasing space
        // clears only the rear, and the front 700 stays until a throttle branch resets it.
        if (Input.GetKey("space") && !this.handbrake)
        {
            this.handbrake = true;
            ((WheelCollider) this.backLeftWheel.GetComponent(typeof (WheelCollider))).brakeTorque = 7000f;
            ((WheelCollider) this.backRightWheel.GetComponent(typeof (WheelCollider))).brakeTorque = 7000f;
            ((WheelCollider) this.frontLeftWheel.GetComponent(typeof (WheelCollider))).brakeTorque = 700f;
            ((WheelCollider) this.frontRightWheel.GetComponent(typeof (WheelCollider))).brakeTorque = 700f;
        }
        if (Input.GetKey("space") || !this.handbrake)
            return;
        this.handbrake = false;
        ((WheelCollider) this.backLeftWheel.GetComponent(typeof (WheelCollider))).brakeTorque = 0.0f;
        ((WheelCollider) this.backRightWheel.GetComponent(typeof (WheelCollider))).brakeTorque = 0.0f;
    }

    /// <summary>
    /// The rear wheels get ten times the front braking torque.
    /// </summary>
    public virtual void Brake()
    {
        ((WheelCollider) this.backLeftWheel.GetComponent(typeof (WheelCollider))).brakeTorque = 5000f;
        ((WheelCollider) this.backRightWheel.GetComponent(typeof (WheelCollider))).brakeTorque = 5000f;
        ((WheelCollider) this.frontLeftWheel.GetComponent(typeof (WheelCollider))).brakeTorque = 500f;
        ((WheelCollider) this.frontRightWheel.GetComponent(typeof (WheelCollider))).brakeTorque = 500f;
    }

    public virtual void OnCollisionEnter(Collision other)
    {
        if (!(other.gameObject.tag == "Enemy") && !(other.gameObject.tag == "Talk"))
            return;
        // Damage scales with impact speed, so a hit at 10 m/s sends 70; BroadcastMessage also
        // reaches children, and objects without a handler are ignored.
        other.gameObject.BroadcastMessage("ApplyDamage", 7f * other.relativeVelocity.magnitude, SendMessageOptions.DontRequireReceiver);
    }

    public virtual void OnGUI()
    {
        // The displayed speed is recomputed from the rigidbody here rather than read from the
        // speed field.
        int shownSpeed = (int) Mathf.Round(this.rigidbody.velocity.magnitude * 3.6f);
        string speedText = "Speed " + shownSpeed + "Km/H";
        // The box sits at four fifths of the width and fourteen fifteenths of the height, so on
        // 1920x1080 it starts at 1536,1008.
        GUILayout.BeginArea(new Rect(Screen.width - Screen.width / 5, Screen.height - Screen.height / 15, 150f, 40f), GUI.skin.window);
        GUILayout.Label(speedText);
        GUILayout.EndArea();
    }

    public virtual void Main()
    {
    }
}
