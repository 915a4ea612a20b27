using UnityEngine;

/// <summary>
/// Runs plot area 4: ImplantManager2's planting, harvesting and job queue for farm id 4.
/// </summary>
public class ImplantManager4 : ImplantManager2 {
	public static new ImplantManager4 Instance;
	protected override int AreaId { get { return 4; } }

	protected override void Awake () {
		Instance = this;
	}
}
