/*
 * Water quality tiers with explicit values, Low being 0 and High 2.
 */
using UnityEngine;

public enum WaterQuality { High = 2, Medium = 1, Low = 0 }
