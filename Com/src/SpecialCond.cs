/*
 * Groups two int predicates with a FerryConfig; it counts as empty when neither predicate is set,
 * whatever newSpecialFerry holds.
 */
using UnityEngine;

public struct SpecialCond
{
	public System.Func<int, bool> lastFerryDetection;
	public System.Func<int, bool> newFerryDetection;
	public FerryConfig newSpecialFerry;
	public bool isEmpty {get{return lastFerryDetection == null && newFerryDetection == null;}}
}
