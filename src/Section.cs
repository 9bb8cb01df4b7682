/*
 * An area of the room given by its left-top and right-bottom corners.
 */
using System;
using UnityEngine;

[Serializable]
public class Section
{
    public Transform LeftTop;
    public Transform RightBottom;
}
