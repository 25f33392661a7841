using UnityEngine;

/// <summary>
/// Identity subclass that adds no members of its own.
/// </summary>
public class GalleryButtons : Identity
{
}
