/*
 * Makes an object wander on a timer, alternating between resting and moving. Each move goes along
 * one axis by a whole number of units and stays inside a cube of plus or minus MaxArea. NextTime
 * counts seconds within the current phase. At each phase switch, Update sets LastPos and MovePos,
 * and every frame it interpolates the position between them.
 */
using System;
using UnityEngine;

public class CubeMover : MonoBehaviour
{
    public bool IsMoving;
    public int MoveDir;
    public int LastDir;

    public float NextTime;
    public float LerpTime;

    public Vector3 MovePos;
    public Vector3 LastPos;

    public int MaxArea = 10;
    public int MoveDist = 1;

    public float MoveTime = 1f;

    public Vector3 velocity = Vector3.zero;
    void Start()
    {
        NextTime = 0;

    }

    void Update()
    {
        NextTime += Time.deltaTime;

        if (NextTime >= MoveTime)
        {
            NextTime = 0f;
            // The integer overload excludes the upper bound, so rests last 1 to 5 seconds.
            MoveTime = UnityEngine.Random.Range(1, 6);
            IsMoving = !IsMoving;
            MovePos = this.transform.position;
            LastPos = this.transform.position;
            velocity = Vector3.zero;

            if (IsMoving)
            {
                MoveDist = UnityEngine.Random.Range(1, 5);
                // Tying duration to distance gives a speed of one unit per second, e.g. 3 units
                // over 3 seconds.
                MoveTime = MoveDist;
                LastDir = MoveDir;
                // Rerolls until the axis direction differs from the previous move.
                while (LastDir == MoveDir)
                {
                    MoveDir = UnityEngine.Random.Range(0, 6);
                }
                switch (MoveDir)
                {
                    case 0: if (this.transform.position.y < MaxArea) MovePos = MovePos + Vector3.up * MoveDist; break;
                    case 1: if (this.transform.position.y > -MaxArea) MovePos = MovePos + Vector3.down * MoveDist; break;
                    case 2: if (this.transform.position.x < MaxArea) MovePos = MovePos + Vector3.right * MoveDist; break;
                    case 3: if (this.transform.position.x > -MaxArea) MovePos = MovePos + Vector3.left * MoveDist; break;
                    case 4: if (this.transform.position.z < MaxArea) MovePos = MovePos + Vector3.forward * MoveDist; break;
                    case 5: if (this.transform.position.z > -MaxArea) MovePos = MovePos + Vector3.back * MoveDist; break;
                }

                // Limits overshoot near the edge and rounds to whole units, e.g. y at 9 stepping
                // up 4 gives 13, which becomes 10.
                MovePos = ClampToArea(MovePos);
            }
        }


        // While resting, LastPos equals MovePos, so the object holds still. Vector3.Lerp clamps
        // the fraction, so the position never passes MovePos.
        LerpTime = NextTime / MoveTime;
        transform.position = Vector3.Lerp(LastPos, MovePos, LerpTime);
    }


    Vector3 ClampToArea(Vector3 MovePos)
    {
        float x = MovePos.x,
            y = MovePos.y,
            z = MovePos.z;

        if (x > MaxArea)
        {
            x = MaxArea;
        }
        if (x < -MaxArea)
        {
            x = -MaxArea;
        }
        if (y > MaxArea)
        {
            y = MaxArea;
        }
        if (y < -MaxArea)
        {
            y = -MaxArea;
        }
        if (z > MaxArea)
        {
            z = MaxArea;
        }
        if (z < -MaxArea)
        {
            z = -MaxArea;
        }

        MovePos = new Vector3(
            Mathf.RoundToInt(x),
            Mathf.RoundToInt(y),
            Mathf.RoundToInt(z)
        );
        return MovePos;
    }
}
