/*
 * Wraps a PadButton array in a serializable class so that Unity can store it as one field.
 */
using System;
using UnityEngine;

[Serializable]
public class PadButtonArray
{
    public PadButton[] PBArray;
}
