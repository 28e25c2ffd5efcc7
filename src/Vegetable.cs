using UnityEngine;

/// <summary>
/// Marks a choppable item; Juice makes a cut spray particles of the item's colour.
/// </summary>
public class Vegetable : MonoBehaviour
{
    public bool Juice;
}
