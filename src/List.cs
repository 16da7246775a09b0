/*
 * Asset that holds two index lists into the word database: search matches and the rows currently
 * shown.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "List", menuName = "creat/List")]
public class List : ScriptableObject
{
    public List<int> TargetItemList = new List<int>();
    public List<int> ActiveItemList = new List<int>();

    
}
