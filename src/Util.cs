/*
 * Holds static helpers for random choice, list shuffling, list extremes, vector and colour copies
 * with one component replaced, and small comparisons. Random picks draw from Unity's global Random
 * state, except Shuffle, which uses a new System.Random.
 */
using UnityEngine;
using System.Collections.Generic;

public class Util {

    /// <summary>
    /// Needs a non-empty list. Random.Range with int bounds excludes the upper bound, so the index
    /// stays in 0..Count-1.
    /// </summary>
    public static T PickRandom<T>(List<T> source) {
        return source[Random.Range(0, source.Count)];
    }
    public static T PickRandom<T>(params T[] source) {
        return source[Random.Range(0, source.Length)];
    }

    /// <summary>
    /// Mutates the caller's list: Remove drops the first element equal to the pick, which may be an
    /// earlier duplicate rather than the picked slot.
    /// </summary>
    public static T TakeRandom<T>(List<T> source) {
        var selection =  source[Random.Range(0, source.Count)];
        source.Remove(selection);
        return selection;
    }

    /// <summary>
    /// Returns a shuffled copy and leaves the input untouched. Walking n down from the last index,
    /// each slot swaps with a random index in 0..n; for three items, n=2 picks from 0..2, then n=1
    /// picks from 0..1. Because it draws from Unity's Random, the order repeats when that state is
    /// seeded the same way.
    /// </summary>
    public static List<T> ShuffleSeeded<T>(List<T> list) {
        var newList = new List<T>(list);

        int n = newList.Count;
        int rnd = -1;
        if (n == 0) {
            return newList;
        }

        while (n > 0) {
            n--;
            rnd = (int) Mathf.Floor(Random.value * (n + 1));
            if (rnd == newList.Count) {
                n++;
                continue;
            }
            var value = newList[n];
            var toSwap = newList[rnd];
            newList[n] = toSwap;
            newList[rnd] = value;
        }

        return newList;
    }

    public static List<T> Shuffle<T>(List<T> list) {
        var newList = new List<T>(list);

        int n = newList.Count;
        if (n == 0) {
            return newList;
        }

        // A fresh System.Random is made per call, so this order does not follow Unity's seed.
        var random = new System.Random();
        while (n > 0) {
            n--;
            int rnd = (int) Mathf.Floor((float)(random.NextDouble()) * (n + 1));
            if (rnd == newList.Count) {
                n++;
                continue;
            }
            var value = newList[n];
            var toSwap = newList[rnd];
            newList[n] = toSwap;
            newList[rnd] = value;
        }

        return newList;
    }

    public static int Max(List<int> list) {
        // Returns -10000000 for an empty list, and also for a list whose values all lie below it.
        int max = -10000000;
        list.ForEach(i => {
            if (i > max) {
                max = i;
            }
        });
        return max;
    }

    public static void Swap<T>(List<T> list, int a, int b) {
        var old = list[a];

        list[a] = list[b];
        list[b] = old;
    }

    public static int Min(List<int> list) {
        // Mirrors Max: 10000000 comes back for an empty list, or for one whose values all exceed
        // it.
        int min = 10000000;
        list.ForEach(i => {
            if (i < min) {
                min = i;
            }
        });
        return min;
    }

    public static float Coin() {
        return Random.value < 0.5f ? -1f : 1f;
    }

    /// <summary>
    /// Zero counts as positive and gives 1.
    /// </summary>
    public static float Sign(float value) {
        return value < 0f ? -1f : 1f;
    }

    public static bool CoinFlip() {
        return Random.value < 0.5f;
    }

    public static Vector2 V2(Vector3 v) {
        return new Vector2(v.x, v.y);
    }

    public static Vector3 V3(Vector3 v) {
        return new Vector3(v.x, v.y, v.z);
    }

    public static Vector3 V3X(Vector3 v, float x) {
        return new Vector3(x, v.y, v.z);
    }

    public static Vector3 V3Y(Vector3 v, float y) {
        return new Vector3(v.x, y, v.z);
    }

    public static Vector3 V3Z(Vector3 v, float z) {
        return new Vector3(v.x, v.y, z);
    }

    public static Vector3 RandomDirection(){
        float choice = Random.value;

        if( choice < 0.25f){
            return Vector3.up;
        }else if ( choice < 0.5f){
            return Vector3.right;
        }else if (choice < 0.75f){
            return Vector3.down;
        }else{
            return Vector3.left;
        }
    }

    public static Color Color(Color from, float a) {
        return new Color(from.r, from.g, from.b, a);
    }

    public static float Greater(float a, float b) {
        return a > b ? a : b;
    }

    public static int Greater(int a, int b) {
        return a > b ? a : b;
    }

    public static int Smaller(int a, int b) {
        return a > b ? b : a;
    }
    public static float Smaller(float a, float b) {
        return a > b ? b : a;
    }

    public static bool IsNull(object o) {
        return object.ReferenceEquals(o, null);
    }
}
