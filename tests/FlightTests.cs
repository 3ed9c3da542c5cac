/*
 * Drives the flight scene (Engine.Start(2)) and the camera helpers with scripted input through Do
 * and Frames, then reads back HUD texts, ship physics and transforms. Each test restarts the
 * engine before its checks, so no state carries over between them.
 */
using UnityEngine;
using Xunit;

public class FlightTests : Play
{
    /// <summary>
    /// This is an expression-bodied property, so it looks the ship up again on every read and
    /// always sees the current run.
    /// </summary>
    static Rigidbody Ship => Obj("Ship").GetComponent<Rigidbody>();

    [Fact]
    public void TheShipFliesByButtonsAndAxesAndShowsItOnTheHud()
    {
        Engine.Start(2);
        Do("hold Fire1", "frames 10", "release Fire1", "frames 2");
        // The readout and the velocity pair at 50 KM/h per unit. A z of 4 shows 200 here, and a z
        // of -2 shows 100 below, so the readout drops the sign.
        Assert.Equal("200 KM/h", Text("speed"));
        Assert.Equal(4f, Ship.velocity.z, 3);
        Assert.Equal(1.2f, Obj("Ship").GetComponent<AudioSource>().pitch, 3);
        Do("hold Fire2", "frames 10", "release Fire2", "frames 2");
        Assert.Equal("0 KM/h", Text("speed"));
        Do("hold Fire3", "frames 5", "release Fire3", "frames 2");
        Assert.Equal("100 KM/h", Text("speed"));
        Assert.Equal(-2f, Ship.velocity.z, 3);
        // Jump brings the ship back to 0 after the reverse thrust that Fire3 gave.
        Do("press Jump", "frames 2");
        Assert.Equal("0 KM/h", Text("speed"));

        Do("axis Roll 1", "frames 2");
        // Two frames of full roll read R: 4.000, while the velocity sensor stays at 0 with an
        // identity rotation.
        Assert.Equal("P: 0.000\nY: 0.000\nR: 4.000", Text("sensor_rotation"));
        Assert.NotEqual(0f, Obj("Ship").transform.rotation.eulerAngles.z);
        Assert.StartsWith("V: 0\n(0.0, 0.0, 0.0, 1.0)", Text("sensor_velocity"));
        Do("axis Roll 0", "axis Mouse X 1", "frames 2");
        Assert.True(Ship.angularVelocity.magnitude > 0);

        Do("press Select", "frames 1");
        Assert.False(Look("Hull").enabled);
        Do("press Select", "frames 1");
        Assert.True(Look("Hull").enabled);
        Do("press Start", "frames 1");
        // Start leaves for scene 0, and the ship is gone there.
        Assert.Equal(0, Application.loadedLevel);
        Assert.Null(Obj("Ship"));
    }

    [Fact]
    public void CameraHelpersLookFitFollowTiltAndLerp()
    {
        Engine.Start(0);
        Frames(1);
        // Worked example: -8 / tan(30°) = -8 / 0.5774 ≈ -13.86 on z.
        Assert.Equal(-8f / Mathf.Tan(30 * Mathf.Deg2Rad), Camera.main.transform.position.z, 3);

        Engine.Start(2);
        Vector3 cam = Camera.main.transform.position, lerp = Obj("Lerp").transform.position;
        Do("axis Mouse Y 1", "frames 10");
        // Euler angles come back in the range 0..360, so 300 means a pitch of -60° after ten
        // frames of Mouse Y.
        Assert.Equal(300f, Camera.main.transform.localEulerAngles.x, 2);
        Assert.True((Camera.main.transform.position - Obj("Ship").transform.position).magnitude < (cam - Vector3.zero).magnitude);
        Do("gyro 0.1 0 0.2 0.9747", "frames 5");
        Assert.Equal(new Quaternion(0.1f, 0, 0.2f, 0.9747f), Obj("World").transform.rotation);
        Assert.Equal(1f, Obj("Tilt").transform.rotation.eulerAngles.x, 2);
        Assert.Equal(0.5f, Obj("Tilt").transform.rotation.eulerAngles.z, 2);
        Frames(120);
        Assert.False(Obj("Lerp").GetComponent<LerpExample>().moving);
        // After 120 more frames (two seconds, since Time.realtimeSinceStartup counts 60 frames a
        // second), the lerp has stopped about 8 units below its start.
        Assert.InRange(lerp.y - Obj("Lerp").transform.position.y, 8f, 8.1f);
    }
}
