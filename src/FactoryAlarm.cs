using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Shows product icons near a world position, removed after 2 seconds.
/// </summary>
public class FactoryAlarm : MonoBehaviour
{
	public Transform ItemPrefab;
	public static FactoryAlarm Instance;
	private RectTransform CanvasRef;
	private Transform _transform;
	private RectTransform _rect;
	private List<Transform> objects;
	private void Awake(){
		Instance = this;
	}
	// Use this for initialization
	void Start ()
	{	
		CanvasRef = transform.root.GetComponent<RectTransform>();
		_transform = transform;
		_rect = _transform.GetComponent<RectTransform>();
		objects = new List<Transform>();
	}

	public void CreatProductAlarm(int[] ids,Vector3 Pos){
		foreach (var id in ids) {
			Transform item = Instantiate(ItemPrefab,Vector3.zero,Quaternion.identity) as Transform;
			Image img = item.GetChild(0).GetComponent<Image>();
			img.sprite = ProductManager.Instance.GetProductImage(id);
			item.parent = _transform;
			item.localScale = new Vector3(1,1,1);
			objects.Add(item);
		}
		// One anchor is placed for all icons, so they share the position of the last call.
		_rect.anchoredPosition = WorldToCanvas(Pos);
		// An earlier pending Clear is cancelled, so only the latest call's timer is pending;
		// icons from all calls are removed together.
		CancelInvoke("Clear");
		Invoke("Clear", 2);
	}
	// Update is called once per frame
	void Update ()
	{
	}

	///world to canvas the canvas in my case has CanvasScaler component
	private Vector2 WorldToCanvas(Vector3 worldPos)
	{            
		Vector2 viewPortPos = Camera.main.WorldToViewportPoint(worldPos);
		// Maps viewport 0..1 to canvas units centred on the canvas; e.g. viewport 0.5 gives 0, and
		// 1 on an 800-wide canvas gives 400.
		Vector2 proportionalPos = new Vector2(viewPortPos.x * CanvasRef.sizeDelta.x - CanvasRef.sizeDelta.x * 0.5f, viewPortPos.y * CanvasRef.sizeDelta.y - CanvasRef.sizeDelta.y * 0.5f);
		return proportionalPos;
	}
	
	public void Clear(){
		CancelInvoke("Clear");
		for (int i = 0; i < objects.Count; ++i) {
			Destroy(objects[i].gameObject);
		}
		objects.Clear();
	}
}
