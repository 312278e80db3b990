/*
 * Exercises the scene's other components end to end: audio volume, the moving target cube, the
 * dialog trigger, property transitions, the flashing light, ship physics and grass settings, plus
 * the console form of the example. Each test finds objects by name in the fresh scene from
 * SceneTest, advances frames with Example.Run and checks component state after each step.
 * Reflection reads one private field, and the console output stream is swapped and restored around
 * Example.Main.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DigitalRuby.WeatherMaker;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class JobTests : SceneTest
{
    [Fact]
    public void ExampleShowsTheHudFromStandardInput()
    {
        // Example.Main reads commands from standard input and prints text objects as name, hex
        // colour and text. The finally restores the real output even if Main throws.
        TextWriter console = Console.Out;
        StringWriter screen = new StringWriter();
        Console.SetIn(new StringReader("click P\n50\n1 F1\n60\n"));
        Console.SetOut(screen);
        try { Example.Main(); } finally { Console.SetOut(console); }

        Assert.Contains("TXT_VER #FFFFFF: Flight Test · Version 1.0", screen.ToString());
        Assert.Matches(@"TXT_POS #\w{6}: Distance:  \d+\.\d'", screen.ToString());
        Assert.Matches(@"TXT_TMR #FFFFFF: \d+ fps / 00:00:0\d :Time", screen.ToString());
    }

    [Fact]
    public void MasterVolumeStepsMutesRestoresAndLoadsAtTheNextStart()
    {
        AudioControl audio = Find<AudioControl>("Main Camera");
        // The assertions fit a step of 0.005 from a start of 1: ten Minus steps give 0.95 and four
        // give 0.98, while twenty Equals steps stop at exactly 1.
        Example.Run("10 Minus");
        Assert.Equal(0.95f, AudioListener.volume, 4);
        // F6 mutes to zero, and a second press restores the volume held before muting.
        Example.Run("1 F6");
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(audio.Muted);
        Example.Run("1 F6");
        Assert.Equal(0.95f, AudioListener.volume, 4);
        Assert.False(audio.Muted);
        Example.Run("20 Equals");
        Assert.Equal(1f, audio.MasterVolume);
        Example.Run("4 Minus");
        Assert.Equal(0.98f, PlayerPrefs.GetFloat("MasterVolume"), 4);

        // The saved 0.98 survives the reload through PlayerPrefs. One frame runs so the new
        // AudioControl has started before it is read.
        SceneManager.LoadScene("Main");
        Example.Run("0");
        Assert.Equal(0.98f, Find<AudioControl>("Main Camera").MasterVolume, 4);
    }

    [Fact]
    public void CubeAlternatesStillIdlesWithWholeUnitMovesInItsArea()
    {
        CubeMover cube = Find<CubeMover>("Target");
        Vector3 goal = Vector3.zero;
        int moves = 0;
        // Each frame is classed by how IsMoving changed. Staying idle means the cube must not
        // drift. Going from moving to idle means it stopped within 0.05 of the recorded goal.
        // Going from idle to moving checks the new move.
        for (int frame = 0; frame < 1500; frame++)
        {
            bool wasMoving = cube.IsMoving;
            Vector3 before = cube.transform.position;
            Example.Run("0");
            if (cube.IsMoving == wasMoving)
            {
                if (!wasMoving) { Assert.Equal(before, cube.transform.position); }
            }
            else if (wasMoving)
            {
                Assert.True((before - goal).magnitude < 0.05f);
            }
            else
            {
                moves++;
                goal = cube.MovePos;
                Assert.NotEqual(cube.LastDir, cube.MoveDir);
                Assert.InRange(cube.MoveDist, 1, 4);
                Assert.Equal(cube.MoveDist, cube.MoveTime);
                float[] axes = { goal.x, goal.y, goal.z };
                Assert.All(axes, a => Assert.Equal(Mathf.RoundToInt(a), a));
                Assert.All(axes, a => Assert.InRange(a, -cube.MaxArea, cube.MaxArea));
                Vector3 step = goal - cube.LastPos;
                // At least two axes barely change, so each move runs along a single axis.
                Assert.True(new[] { step.x, step.y, step.z }.Count(d => Math.Abs(d) < 0.05f) >= 2);
            }
        }
        Assert.True(moves >= 3);
    }

    [Fact]
    public void OnlyAPlayerEnteringTheTriggerPlaysARandomLine()
    {
        AudioSource source = Find<AudioSource>("Dialog");
        Example.Run("enter Enemy");
        Assert.False(source.isPlaying);

        Example.Run("enter Player");
        // CurrentDialog is a private instance field, read by reflection to learn which clip index
        // the trigger chose.
        FieldInfo current = typeof(DialogTrigger).GetField("CurrentDialog", BindingFlags.Instance | BindingFlags.NonPublic);
        Assert.True(source.isPlaying);
        Assert.Same(RandomDialog.Instance.Dialogs[(int)current.GetValue(Find<DialogTrigger>("Trigger"))], source.clip);
    }

    [Fact]
    public void TransitionGroupSetsEachFieldThenRunsItsCustomUpdater()
    {
        LightControl flasher = Find<LightControl>("Beacon");
        CubeMover cube = Find<CubeMover>("Target");
        float seen = 0;
        WeatherMakerTransitionGroupWeight group = new WeatherMakerTransitionGroupWeight
        {
            TransitionGroup = new WeatherMakerPropertyTransitionGroup
            {
                Transitions = new List<WeatherMakerPropertyTransition>
                {
                    new WeatherMakerPropertyTransition { Target = flasher, FieldName = "FlashRateHz", StartValue = 0, EndValue = 2 },
                    new WeatherMakerPropertyTransition { Target = cube, FieldName = "MoveTime", StartValue = 2, EndValue = 4 },
                },
            },
            CustomUpdater = percent => seen = flasher.FlashRateHz + cube.MoveTime,
        };
        // Halfway, 0 to 2 gives a FlashRateHz of 1 and 2 to 4 gives a MoveTime of 3. The updater
        // sees 1 + 3 = 4, so both fields are set before it runs.
        group.Update(0.5f);
        Assert.Equal(1f, flasher.FlashRateHz);
        Assert.Equal(3f, cube.MoveTime);
        Assert.Equal(4f, seen);
    }

    [Fact]
    public void LightFlashesWithinOnePeriodStaysOnAtZeroRateAndGoesOffWithoutPower()
    {
        LightControl flasher = new GameObject("Flasher").AddComponent<LightControl>();
        GameObject lamp = new GameObject("Lamp");
        lamp.transform.parent = flasher.transform;
        Light light = lamp.AddComponent<Light>();
        Example.Run("0");
        // A new flasher given no rate ends its first frame with a rate between 0.5 and 1.5 Hz.
        Assert.InRange(flasher.FlashRateHz, 0.5f, 1.5f);

        int toggles = 0, last = 0;
        for (int frame = 1; frame <= 250; frame++)
        {
            bool state = flasher.FlashState;
            Example.Run("0");
            if (flasher.FlashState == state) { continue; }
            Assert.Equal(flasher.FlashState, light.enabled);
            // From the second toggle on, the gap in frames times the frame time must be at most
            // one period plus 0.03 s. At 1 Hz that is 1.03 s.
            if (toggles++ > 0) { Assert.True((frame - last) * Time.deltaTime <= 1 / flasher.FlashRateHz + 0.03f); }
            last = frame;
        }
        Assert.True(toggles >= 3);

        // A zero rate leaves the light steadily on, while setting PowerOn to false turns it off.
        flasher.FlashRateHz = 0;
        Example.Run("0");
        Assert.True(light.enabled);
        flasher.PowerOn = false;
        Example.Run("0");
        Assert.False(light.enabled);
    }

    [Fact]
    public void ShipThrustsForwardAndTorquesAboutItsAxes()
    {
        Ship ship = Find<Ship>("Ship");
        Rigidbody body = Find<Rigidbody>("Ship");
        // After setup the centre of mass equals the COM child's local position. The forward speed
        // is 0.02 × Thrust, growing to 0.08 × Thrust after one Space run.
        Assert.Equal(ship.COM.transform.localPosition, body.centerOfMass);
        Assert.Equal(0.02f * ship.Thrust, body.velocity.z, 5);
        Example.Run("1 Space");
        Assert.Equal(0.08f * ship.Thrust, body.velocity.z, 5);

        Example.Run("1 Lateral=1 Vertical=1 Horizontal=1");
        Vector3 spin = body.angularVelocity;
        Assert.Equal(0.02f * ship.Force, spin.x, 5);
        Assert.Equal(0.02f * ship.Force, spin.y, 5);
        Assert.Equal(-0.02f * ship.Force, spin.z, 5);
        // TorqueY follows the spin about y, TorqueP the negative spin about z, and TorqueR the
        // spin about x.
        Assert.Equal(new[] { spin.y, spin.z, spin.x }, new[] { ship.TorqueY, ship.TorqueP, ship.TorqueR });

        // With all three axes inverted, the same input cancels the earlier spin, leaving less than
        // 1e-4.
        ship.InvertY = ship.InvertP = ship.InvertR = true;
        Example.Run("1 Lateral=1 Vertical=1 Horizontal=1");
        Assert.True(body.angularVelocity.magnitude < 1e-4f);
        Assert.Equal(ship.transform.eulerAngles.y, ship.RotY, 2);
        Assert.Equal(ship.RotY, ship.RotationY, 2);
        Quaternion hull = ship.transform.rotation, adi = ship.ADI.transform.rotation;
        // Quaternions are compared component by component within 1e-5, because the ADI's rotation
        // tracks the hull's.
        Assert.Equal(new[] { hull.x, hull.y, hull.z, hull.w }, new[] { adi.x, adi.y, adi.z, adi.w }, (a, b) => Math.Abs(a - b) < 1e-5f);
    }

    [Fact]
    public void GrassSettingsSitOnTheTerrainWithTheirDefaults()
    {
        MassGrassPlacement.MassGrassPlacement grass = Find<MassGrassPlacement.MassGrassPlacement>("Terrain");
        Assert.NotNull(grass.GetComponent<Terrain>());
        Assert.Equal(25f, grass.GrassSetup.Threshold);
        Assert.Equal(4f, grass.GrassSetup.GrassDensity);
        Assert.Equal(Color.grey, grass.GrassSetup.DryColor);
        Assert.NotNull(grass.GrassDetails);
    }
}
