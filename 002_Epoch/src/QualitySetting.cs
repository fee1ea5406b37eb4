/*
 * Groups a quality level with its materials, two slots by default, and a shadow switch.
 */
using UnityEngine;
using System;

[Serializable]
public class QualitySetting {
	public GraphicQuality graphicQuality;
	public Material[] materials = new Material[2];
	public bool shadowActive;
}
