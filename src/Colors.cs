/*
 * Four colours and a shadow colour, serializable as one inspector field.
 */
using System;
using UnityEngine;

[Serializable]
public class Colors {
	public Color color1, color2, color3, color4, shadowColor;
}
