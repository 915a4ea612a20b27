// Stand-in for Spine.Skeleton and Spine.Slot (spine-csharp): a skeleton is its list of slots; a slot keeps its tint.
using System.Collections.Generic;

namespace Spine {
	public class Skeleton {
		public List<Slot> Slots = new List<Slot>();

		public Skeleton(int slotCount) {
			for (int i = 0; i < slotCount; i++) Slots.Add(new Slot());
		}
	}

	public class Slot {
		public float r = 1, g = 1, b = 1, a = 1;
	}
}
