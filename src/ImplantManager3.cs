using UnityEngine;

/// <summary>
/// Runs plot area 3: ImplantManager2's planting, harvesting and job queue for farm id 3.
/// </summary>
public class ImplantManager3 : ImplantManager2 {
	public static new ImplantManager3 Instance;
	protected override int AreaId { get { return 3; } }

	protected override void Awake () {
		Instance = this;
	}
}
