// Stand-in for UnityEngine.RectTransform (Unity 4.6): the Transform of UI objects. Kept simple: anchors and pivot sit
// at the centre, so anchoredPosition is the local x/y, and rect is a sizeDelta-sized rectangle centred on the pivot.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public enum Axis { Horizontal }

        public Vector2 sizeDelta { get; set; }

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Rect rect { get { return new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y); } }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            sizeDelta = new Vector2(size, sizeDelta.y);
        }
    }
}
