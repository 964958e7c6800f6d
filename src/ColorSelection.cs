using UnityEngine;

/// <summary>
/// Holds the car colour picked before a level, 1-based (0 for none); GameSetup reads it to pick the
/// car texture.
/// </summary>
public class ColorSelection : MonoBehaviour
{
    public static int colorSelection;
}
