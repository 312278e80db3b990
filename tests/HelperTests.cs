/*
 * Checks Helper's unit conversions, text formats, angle clamps, near-plane corners, colour hex
 * strings, file appending and its wait coroutine against fixed expected values. ClipPlaneAtNear
 * needs a "Main Camera" object in the scene, since Camera.main is read before and after that
 * object is deactivated.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

public class HelperTests : SceneTest
{
    [Fact]
    public void UnitsAndFormatting()
    {
        Assert.Equal("N 01.00° / W 01.00°", Helper.LatLngPosition(22.2642f, -22.2642f));
        Assert.Equal("30.0 seconds", Helper.Time2MinsSecs(30));
        Assert.Equal("1:15 minutes", Helper.Time2MinsSecs(75));
        // 90061 s is one day, one hour, one minute and one second; 3720 s below is one hour and
        // two minutes.
        Assert.Equal("01:01:01", Helper.FormatTime(90061));
        Assert.Equal("1-2", Helper.FormatTime(3720, "{0}-{1}"));
        Assert.Matches(@"^\d\d:\d\d \d\d$", Helper.FormatTime());
        Assert.Equal(1f, Helper.F2M(3.28084f), 5);
        Assert.Equal(3.28084f, Helper.M2F(1), 5);
        Assert.Equal(62.1371f, Helper.KPH2MPH(100), 3);
        Assert.Equal(1f, Helper.KM2D(111321), 5);
    }

    [Fact]
    public void AnglesAndGeometry()
    {
        // 725 − 720 gives 5, and −400 + 360 gives −40, both inside the range; 100 is simply capped
        // at the 90 limit.
        Assert.Equal(5f, Helper.ClampAngle(725, -360, 360));
        Assert.Equal(-40f, Helper.ClampAngle(-400, -360, 360));
        Assert.Equal(90f, Helper.ClampAngle(100, -90, 90));
        Assert.Equal(330f, Helper.ClampHeading(-30, 0, 360));
        Assert.Equal(0f, Helper.ClampHeading(360, 0, 360));
        // Only x and z count: the 3 and 4 apart give 5, whatever the heights.
        Assert.Equal(5f, Helper.FlatDistance(new Vector3(0, 5, 0), new Vector3(3, -2, 4)));

        Helper.ClipPlanePoints near = Helper.ClipPlaneAtNear(new Vector3(1, 0, 0));
        // 0.3 and π/6 are the stub camera's default near plane and half its 60° field of view:
        // height 0.3·tan 30° ≈ 0.1732, width ≈ 0.3079 at aspect 16/9, so the upper-left x is about
        // 0.692.
        float height = 0.3f * (float)Math.Tan(Math.PI / 6), width = height * Camera.main.aspect;
        Assert.Equal(1 - width, near.UpperLeft.x, 4);
        Assert.Equal(height, near.UpperLeft.y, 4);
        Assert.Equal(0.3f, near.UpperLeft.z, 4);
        Assert.Equal(1 + width, near.LowerRight.x, 4);
        Assert.Equal(-height, near.LowerRight.y, 4);
        // With the camera's object inactive, Camera.main finds nothing and the corners come back
        // as zero.
        GameObject.Find("Main Camera").SetActive(false);
        Assert.Equal(Vector3.zero, Helper.ClipPlaneAtNear(new Vector3(1, 0, 0)).UpperLeft);
    }

    [Fact]
    public void FlagsColoursFilesAndWaiting()
    {
        Assert.Equal(1, Helper.Bool2Int(true));
        Assert.Equal(0, Helper.Bool2Int(false));
        Assert.True(Helper.Int2Bool(-3));
        Assert.False(Helper.Int2Bool(0));
        Assert.Equal("FF8000", Helper.ColorToHex(new Color32(255, 128, 0, 255)));
        Assert.Equal("FF8000", Helper.ColorToHex(Helper.HexToColor("FF8000")));
        Assert.Equal(1f, Helper.HexToColor("FF8000AA").a);
        Assert.ThrowsAny<ArgumentException>(() => Helper.HexToColor("FF80"));

        string file = Path.Combine(Path.GetTempPath(), "helper-append.txt");
        // false starts the file over and true appends, as the third call shows.
        Helper.AppendString(file, "one", false);
        Helper.AppendString(file, "two", true);
        Assert.Equal(new[] { "one", "two" }, File.ReadAllLines(file));
        Helper.AppendString(file, "three", false);
        Assert.Equal(new[] { "three" }, File.ReadAllLines(file));

        IEnumerator wait = Helper.WaitForIt(1);
        // The stub runs no coroutines, so the enumerator is stepped by hand: one WaitForSeconds,
        // then it ends.
        Assert.True(wait.MoveNext());
        Assert.IsType<WaitForSeconds>(wait.Current);
        Assert.False(wait.MoveNext());
    }
}
