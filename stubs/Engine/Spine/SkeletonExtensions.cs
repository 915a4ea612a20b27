// Stand-in for spine-unity's SkeletonExtensions (global namespace): Slot.SetColor(UnityEngine.Color) tints a slot.
using UnityEngine;

public static class SkeletonExtensions {
	public static void SetColor(this Spine.Slot slot, Color color) {
		slot.r = color.r; slot.g = color.g; slot.b = color.b; slot.a = color.a;
	}
}
