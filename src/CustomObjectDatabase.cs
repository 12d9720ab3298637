/*
 * Custom object card list that Assets fills and the deck and battle scenes receive.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "NewCustomObjectDatabase", menuName = "Database/CustomObject")]
public class CustomObjectDatabase : ScriptableObject
{
    public List<CustomObject> customObjects = new List<CustomObject>();
}
