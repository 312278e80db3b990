/*
 * Stateless static helpers cover unit conversion, scaled position-to-degree text, time and angle
 * formatting, horizontal distance, near-plane corners from the main camera, colour/hex conversion,
 * a one-line file write and a wait coroutine. Apart from the writer field used inside
 * AppendString, no method shares state.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public static class Helper
{
    public static float PositionFactor = 5000f;

    public static float FeetPerMeter = 3.28084f;
    public static float MetersPerDegree = 111321f;
    public static float Kph2Mph = 0.621371f;

    static StreamWriter writer;


    /// <summary>
    /// PosX 10 scales to 50000, then about 0.449, shown as E 00.45°; PosZ -20 becomes S 00.90°.
    /// </summary>
    public static string LatLngPosition(float PosZ, float PosX)
    {
        string LatDir = string.Empty;
        string LngDir = string.Empty;

        PosX *= PositionFactor;
        PosZ *= PositionFactor;
        PosX = KM2D(PosX);
        PosZ = KM2D(PosZ);

        if (PosX < 0) { LngDir = "W"; } else { LngDir = "E"; }
        if (PosZ < 0) { LatDir = "S"; } else { LatDir = "N"; }
        PosX = Mathf.Abs(PosX);
        PosZ = Mathf.Abs(PosZ);

        return string.Format("{0} {1:00.00}° / {2} {3:00.00}°", LatDir, PosZ, LngDir, PosX);
    }


    /// <summary>
    /// Up to 60 s: one decimal, e.g. 45.5 seconds; above that, minutes and seconds, so 75 gives
    /// 1:15 minutes.
    /// </summary>
    public static string Time2MinsSecs(float Seconds)
    {
        string Result = string.Empty;
        int Min = Mathf.FloorToInt(Seconds / 60.0f);
        int Sec = Mathf.FloorToInt(Seconds - (Min * 60));

        if (Seconds <= 60)
        {
            Result = string.Format("{0:0.0} {1}", Seconds, "seconds");
        }
        else
        {
            Result = string.Format("{0:0}:{1:00} {2}", Min, Sec, "minutes");
        }

        return Result;
    }


    public static string FormatTime()
    {
        return DateTime.UtcNow.ToString("HH:mm ss");
    }


    /// <summary>
    /// Days are dropped: 3725 gives 01:02:05 but 90000 gives 01:00:00.
    /// </summary>
    public static string FormatTime(float fTime, string TimeFormat = "{0:D2}:{1:D2}:{2:D2}")
    {
        TimeSpan time = TimeSpan.FromSeconds(fTime);
        return string.Format(TimeFormat, time.Hours, time.Minutes, time.Seconds);
    }


    /// <summary>
    /// Wraps by 360 into -360..360 before clamping, so 725 becomes 5; ClampHeading wraps into
    /// 0..360 instead, turning -30 into 330.
    /// </summary>
    public static float ClampAngle(float Angle, float Min, float Max)
    {
        do
        {
            if (Angle < -360) { Angle += 360; };
            if (Angle > 360) { Angle -= 360; };
        } while ((Angle < -360) || (Angle > 360));

        return Mathf.Clamp(Angle, Min, Max);
    }


    public static float ClampHeading(float Angle, float Min, float Max)
    {
        do
        {
            if (Angle < 0) { Angle += 360; };
            if (Angle >= 360) { Angle -= 360; };
        } while ((Angle < 0) || (Angle >= 360));

        return Mathf.Clamp(Angle, Min, Max);
    }


    public static float F2M(float value)
    {
        value /= Helper.FeetPerMeter;
        return value;
    }


    public static float M2F(float value)
    {
        value *= Helper.FeetPerMeter;
        return value;
    }


    public static float KPH2MPH(float value)
    {
        value *= Helper.Kph2Mph;
        return value;
    }


    public static float KM2D(float value)
    {
        value /= Helper.MetersPerDegree;
        return value;
    }


    public struct ClipPlanePoints
    {
        public Vector3 UpperLeft;
        public Vector3 UpperRight;
        public Vector3 LowerLeft;
        public Vector3 LowerRight;
    }


    /// <summary>
    /// Height and width are half-extents at the near distance: 60° FOV, near 0.3 and 16:9 give
    /// about 0.173 and 0.308. With no main camera, all corners are zero.
    /// </summary>
    public static ClipPlanePoints ClipPlaneAtNear(Vector3 pos)
    {
        var clipPlanePoints = new ClipPlanePoints();

        if (Camera.main == null) 
        {
            return clipPlanePoints;
        }
        
        var transform = Camera.main.transform;
        var halfFOV = (Camera.main.fieldOfView / 2) * Mathf.Deg2Rad;
        var aspect = Camera.main.aspect;
        var distance = Camera.main.nearClipPlane;
        var height = distance * Mathf.Tan(halfFOV);
        var width = height * aspect;

        clipPlanePoints.LowerRight = pos + transform.right * width;
        clipPlanePoints.LowerRight -= transform.up * height;
        clipPlanePoints.LowerRight += transform.forward * distance;

        clipPlanePoints.LowerLeft = pos - transform.right * width;
        clipPlanePoints.LowerLeft -= transform.up * height;
        clipPlanePoints.LowerLeft += transform.forward * distance;

        clipPlanePoints.UpperRight = pos + transform.right * width;
        clipPlanePoints.UpperRight += transform.up * height;
        clipPlanePoints.UpperRight += transform.forward * distance;

        clipPlanePoints.UpperLeft = pos - transform.right * width;
        clipPlanePoints.UpperLeft += transform.up * height;
        clipPlanePoints.UpperLeft += transform.forward * distance;

        return clipPlanePoints;
    }


    /// <summary>
    /// (0,5,0) to (3,0,4) gives 5.
    /// </summary>
    public static float FlatDistance (Vector3 Pos1, Vector3 Pos2)
    {
        float d1 = Mathf.Pow ((Pos1.x - Pos2.x), 2);
        float d2 = Mathf.Pow ((Pos1.z - Pos2.z), 2);
        float dx = Mathf.Sqrt (d1 + d2);
        return dx;
    }


    public static int Bool2Int(bool bValue)
    {
        int retVal = 0;
        if (bValue) { retVal = 1; }
        return retVal;
    }

    public static bool Int2Bool(int iValue)
    {
        bool retVal = false;
        if (iValue != 0) { retVal = true; }
        return retVal;
    }


    /// <summary>
    /// Opens, writes and closes on every call; with AppendFile false, the file is replaced.
    /// </summary>
    public static void AppendString (string FilePathName, string AppendString, bool AppendFile)
    {
        writer = new StreamWriter (FilePathName, AppendFile, Encoding.UTF8);
        writer.WriteLine (AppendString);
        writer.Close ();
    }


    /// <summary>
    /// The delay only takes effect when this is started or yielded on as a coroutine.
    /// </summary>
    public static IEnumerator WaitForIt(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
    }


    public static string ColorToHex(Color32 color)
    {
        string Hex = color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
        return Hex;
    }


    /// <summary>
    /// Reads exactly the first six characters and sets alpha 255; shorter strings throw, e.g.
    /// FF8000 gives orange.
    /// </summary>
    public static Color HexToColor(string hex)
    {
        byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        return new Color32(r, g, b, 255);
    }
}
