/*
 * Serializable wrapper around a single int array of indexes.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

[Serializable]
public class ArrayIndexes {
    public int[] indexes;
}
