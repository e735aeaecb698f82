/*
 * Only stores an array of key codes and has no behaviour of its own.
 */
using System;
using UnityEngine;

[Serializable]
public class keyInputList : MonoBehaviour
{
    public KeyCode[] inputs;
    public keyInputList()
    {
    }

    public virtual void Main()
    {
    }
}
