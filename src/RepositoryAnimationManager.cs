/*
 * Animates UI pieces with Move.Instance tweens. PlayPlane slides RootTransform vertically between
 * the Y positions of two marker rects. Play_Product_To_Truck clones a product icon and flies the
 * clone to an end marker.
 */
using UnityEngine;
using System.Collections.Generic;
public class RepositoryAnimationManager : MonoBehaviour
{

    public RectTransform RootTransform;

    public RectTransform Product_To_Truck_End_Animation_Point;

    public SortedDictionary<int, RectTransform> Id_Pos_Map;
    public RectTransform ProductTo_Truck_Prefab;
    public float Product_To_Truck_Time;

    public RectTransform UpDown_Anim_S_Y;
    public RectTransform UpDown_Anim_E_Y;
    public float UpDown_Anim_Time;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PlayPlane(PlaneAnimationState anim)
    {
        // Updown moves from UpDown_Anim_S_Y to UpDown_Anim_E_Y over UpDown_Anim_Time seconds, and
        // DownUp reverses it. Only the markers' local Y values are read.
        switch (anim)
        {
            case PlaneAnimationState.Updown:
                Move.Instance.TweenfloatRect(RootTransform, UpDown_Anim_S_Y.localPosition.y, UpDown_Anim_E_Y.localPosition.y, UpDown_Anim_Time, Move.Axis.Y);
                break;
            case PlaneAnimationState.DownUp:
                Move.Instance.TweenfloatRect(RootTransform, UpDown_Anim_E_Y.localPosition.y, UpDown_Anim_S_Y.localPosition.y, UpDown_Anim_Time, Move.Axis.Y);
                break;
        }
    }

    public void Play_Product_To_Truck(int id, RectTransform rect, System.Action callback = null)
    {
        Transform TEMP_TRANSFORM = Instantiate(rect, rect.position,Quaternion.identity) as Transform;

        // The clone starts at the source's world position. Setting Transform.parent moves it under
        // the source's great-grandparent while keeping that world position, then it copies the
        // source's local scale.
        TEMP_TRANSFORM.parent = rect.parent.parent.parent;

        TEMP_TRANSFORM.localScale = rect.localScale;

        TEMP_TRANSFORM.gameObject.SetActive(true);



        RectTransform TEMP_RECT_TRANSFORM = TEMP_TRANSFORM.GetComponent<RectTransform>();
        Vector2 start_postion = TEMP_RECT_TRANSFORM.anchoredPosition;

        // callback is passed to the tween, and the clone itself is not destroyed here.
        Move.Instance.TweenVector2dRect(TEMP_RECT_TRANSFORM, start_postion, Product_To_Truck_End_Animation_Point.anchoredPosition, Product_To_Truck_Time, callback);
    }

    public enum PlaneAnimationState
    {
        Updown, DownUp
    }
}
