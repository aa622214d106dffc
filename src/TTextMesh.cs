/*
 * Text alignment options, and fill modes with explicit values from 0 to 5.
 */
using UnityEngine;

public enum TTextAlignment
{
    Left,
    Center,
    Right,
}

public enum TFillMode
{
    SingleColor = 0,
    VerticalGradient = 1,
    HorizontalGradient = 2,
    QuadGradient = 3,
    ProjectedTexture = 4,
    StretchedTexture = 5,
}
