/*
 * Declares an AddMenuController subclass that adds no members of its own.
 */
using UnityEngine;

public class GalleryMainControllerBAK : AddMenuController
{
}
