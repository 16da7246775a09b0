/*
 * Asset that stores one editable list of integers.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "RandomBox", menuName = "creat/RandomBox")]
public class RandomBox : ScriptableObject
{
    public List<int> Box = new List<int>();
}
