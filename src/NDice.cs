/*
 * Supplies random results from two sources: Unity's global generator, and a pool of values drawn
 * once from a given seed and then replayed in a cycle. SetListForSeed fills the pool and then
 * reseeds Unity from the clock. NextValue fills a 100-value pool with seed 99 on first use if
 * nothing was set. Rolls, ranges and list picks each have a regular form and a seeded form.
 * Integer ranges and index picks share one Range helper that excludes the upper end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class NDice
{
    /// <summary>
    /// Position of the last value returned from seedList; all seeded calls share it, so each seeded
    /// call moves the sequence on for every caller.
    /// </summary>
    public static int index = 0;
    public static int seed = 0;
    public static List<float> seedList = new List<float>();

    public NDice()
    {
    }

    public static float NextValue
    {
        get
        {
            if (seedList.Count == 0)
            {
                SetListForSeed(99);
            }

            // Index advances before the read, so after SetListForSeed the first value returned is
            // seedList[1]; with 100 values, the 100th call wraps index to 0 and returns
            // seedList[0].
            index++;
            if (index == seedList.Count)
            {
                index = 0;
            }
            return seedList[index];
        }
    }

    public static void ResetUnitySeed()
    {
        // Builds a new global seed from the current minute, second and millisecond plus one draw
        // from the current generator.
        UnityEngine.Random.seed = 10000 * DateTime.UtcNow.Minute + 100 * DateTime.UtcNow.Second + DateTime.UtcNow.Millisecond + UnityEngine.Random.Range(0, 10000);
    }

    public static bool SeededRoll(float probability = 0.5f)
    {
        //Returns true if random value less than probability
        return NextValue < probability ? true : false;
    }

    /// <summary>
    /// Probability is a percentage: 30 returns true when the pool value is below 0.3.
    /// </summary>
    public static bool SeededRoll(int probability = 50)
    {
        //Returns true if random value less than probability
        return NextValue * 100 < probability ? true : false;
    }

    public static bool Roll(float probability = 0.5f)
    {
        //Returns true if random value less than probability
        return UnityEngine.Random.value < probability ? true : false;
    }

    /// <summary>
    /// Range(0, 100) yields 0 to 99, so 50 is true for 50 of the 100 values and 100 is always true.
    /// </summary>
    public static bool Roll(int probability = 50)
    {
        //Returns true if random value less than probability
        return UnityEngine.Random.Range(0, 100) < probability ? true : false;
    }

    public static void SetListForSeed(int _seed, int poolSize = 100)
    {
        seed = _seed;
        // Seeding Unity's generator makes the pool the same for the same seed and poolSize;
        // resetting index restarts the cycle.
        UnityEngine.Random.seed = seed;
        index = 0;
        seedList.Clear();
        for (int i = 0; i < poolSize; i++)
        {
            seedList.Add(UnityEngine.Random.value);
        }
        // Reseeds from the clock so later regular calls don't keep following the seeded stream.
        ResetUnitySeed();
    }

    static int Range(int startIndex, int endIndex, float randValue)
    {
        int range = endIndex - startIndex;

        if (range < 1)
            return startIndex;

        // The 0.001 keeps the result below endIndex even when randValue is 1: for 2 to 5, range 3,
        // randValue 1 floors 2.999 to 2, giving 4; randValue 0.5 floors 1.4995 to 1, giving 3.
        int randInt = (startIndex + Mathf.FloorToInt(randValue * (range - 0.001f)));
        return randInt;
    }

    private static float Range(float startIndex, float endIndex, float randValue)
    {
        float range = endIndex - startIndex;

        float randInt = startIndex + (randValue * (range - 0.001f));
        return randInt;
    }

    public static int RegularRange(int startIndex, int endIndex)
    {
        return Range(startIndex, endIndex, UnityEngine.Random.value);
    }

    public static int SeededRange(int startIndex, int endIndex)
    {
        return Range(startIndex, endIndex, NextValue);
    }

    public static float SeededRange(float startIndex, float endIndex)
    {
        return Range(startIndex, endIndex, NextValue);
    }
    //output in range,  endIndex excluded,  startIndex included

    public static T TrueRandomMemberOf<T>(System.Collections.IList list, bool removeAfterCheck = false)
    {
        int rndIndex = TrueRandomIndexOf(list);
        T memberValue = (T)list[rndIndex];
        // With removeAfterCheck, repeated calls pick without replacement.
        if (removeAfterCheck)
        {
            list.RemoveAt(rndIndex);
        }
        return memberValue;
    }

    public static int TrueRandomIndexOf(System.Collections.IList list)
    {
        //ievēro, ka metode neatstāj nevienu referenci uz sarakstu

        if (list.Count == 1)
        {
            return 0;
        }
        int rndIndex = RegularRange(0, list.Count);

        return rndIndex;


    }

    public static T SeededRandomMemberOf<T>(System.Collections.IList list, bool removeAfterCheck = false)
    {
        int rndIndex = SeededRandomIndexOf(list);
        T memberValue = (T)list[rndIndex];
        if (removeAfterCheck)
        {
            list.RemoveAt(rndIndex);
        }
        return memberValue;
    }

    public static int SeededRandomIndexOf(System.Collections.IList list)
    {
        if (list.Count == 1)
        {
            // This early return uses no pool value, so where the seeded sequence stands depends on
            // how many single-item lists were picked from.
            return 0;
        }
        //ievēro, ka metode neatstāj nevienu referenci uz sarakstu

        int rndIndex = SeededRange(0, list.Count);

        return rndIndex;

    }




}
