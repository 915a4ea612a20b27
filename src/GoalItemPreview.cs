/*
 * Builds and updates a panel of goal rows: one per product target of GameGoal.Instance, plus a
 * money row when the level has a money target. InitializePreviewPanel clones PreviewItem for each
 * row, expects the children Current, Goal, Back and Icon, and stores each row's text, image and
 * counts in a dictionary keyed by product id, with -1 for money. UpdateItem then changes a row's
 * count and switches it between complete, shown green with a scale pulse, and incomplete, shown
 * white. GameGoal.InitializeGoal has to run before the panel is built.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


public class GoalItemPreview : MonoBehaviour
{

    public Transform PreviewItem;

    private Dictionary<int,ItemInfo> items;

    /// <summary>
    /// A struct, so values read from items are copies; UpdateItem writes its copy back so _cur and
    /// isComplete persist, while the Text and Image fields still point at the live UI.
    /// </summary>
    public struct ItemInfo
    {

        public Text Current;
        public Text Goal;
        public int _cur;
        public int _goal;
        public bool isComplete;
        public Image mainImage;
        public Transform PArent;
    }

    /// <summary>
    /// Rows get the 0.8 scale set here, and CompleteGoalItem's pulse returns them to it. Duplicate
    /// product ids make Dictionary.Add throw ArgumentException.
    /// </summary>
    public void InitializePreviewPanel()
    {

        items = new Dictionary<int, ItemInfo>();

        // Get Item Goal Array
        GameGoal.Producsts[] Products = GameGoal.Instance.GetGoalProducts();


        for (int i = 0; i < Products.Length; i++)
        {
            ItemInfo info = new ItemInfo();

            int goal = Products[i].Count;
            Sprite img = ProductManager.Instance.GetProductImage(Products[i].Id);

            // Instatat panel item
            Transform g = Instantiate(PreviewItem, Vector3.zero, Quaternion.identity) as Transform;


            // Set associated component
            info.Current = g.FindChild("Current").GetComponent<Text>();
            info.Goal = g.FindChild("Goal").GetComponent<Text>();
            info._cur = 0;
            info._goal = goal;
            info.isComplete = false;
            info.mainImage = g.FindChild("Back").GetComponent<Image>();

            // Set Ui
            g.FindChild("Icon").GetComponent<Image>().sprite = img;
            info.Goal.text = goal.ToString();
            g.SetParent(transform, false);
            g.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            info.PArent = g;

            // Save into repo
            items.Add(Products[i].Id, info);

            // Setting the text after the struct was stored still updates the row, since Current
            // refers to the same Text component.
            info.Current.text = info._cur.ToString();
        }

        // money goal panel
        int moneyGoal = GameGoal.Instance.GetMoneyGoal();

        if (moneyGoal != 0)
        {
            ItemInfo info = new ItemInfo();
            Sprite img = Hud_Manager.Instance.GetIcon(1);

            Transform g = Instantiate(PreviewItem, Vector3.zero, Quaternion.identity) as Transform;


            info.Current = g.FindChild("Current").GetComponent<Text>();
            info.Goal = g.FindChild("Goal").GetComponent<Text>();
            // The money row starts at the money already held, not at zero.
            info._cur = MoneyManager.Instance.GetCourrentMoney();
            info.Current.text = info._cur.ToString();
            info._goal = moneyGoal;
            info.isComplete = false;
            info.mainImage = g.FindChild("Back").GetComponent<Image>();

            g.FindChild("Icon").GetComponent<Image>().sprite = img;
            info.Goal.text = moneyGoal.ToString();
            g.parent = transform;
            g.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            info.PArent = g;

            // -1 is the money key; UpdateItem treats its value as an absolute amount.
            items.Add(-1, info);


        }

    }

    /// <summary>
    /// Product rows add one per call and ignore value; with fromtruck, or for the money row, value
    /// replaces the count. Example: a product row at 2 of 3, called without fromtruck, goes to 3,
    /// turns green and pulses, and later calls return early because it is complete. The money row
    /// keeps updating: dropping from 120 to 80 against a goal of 100 turns it white, and rising
    /// past 100 again pulses it once more.
    /// </summary>
    public void UpdateItem(int id, int value , bool fromtruck = false)
    {


        // if item is not in repo , return // money is -1
        if (!items.ContainsKey(id))
        {
            return; ;
        }

        ItemInfo info = items[id];
        // if goal is ocmpleted, return;
        if (info.isComplete && id != -1)
        {
            return;
        }

        // Get current count
        int i = info._cur;

        if (id != -1 && !fromtruck)
        {
            // add count
            i++;
        }
        else
        {
            i = value;
        }
        // update ui preview
        info.Current.text = i.ToString();
        // update repo
        info._cur = i;

        // if cur goal is reach , start goal achive animation
        if (i >= info._goal)
        {
            // weired money checking
            if (id == -1)
            {
                // The money row can stay at or above its goal across many calls; this check pulses
                // it only on the change to complete.
                if (!info.isComplete)
                {
                    info.isComplete = true;
                    CompleteGoalItem(id);
                }
            }
            else
            {
                info.isComplete = true;
                CompleteGoalItem(id);
            }
        }
        else
        {
            // if count has changed, reset fi the "isntatnt log toggle"
            info.isComplete = false;
            DEcomplete(id);
        }
        // Writes the modified copy back; without this the new count and completion flag would be
        // lost.
        items[id] = info;
    }

    /// <summary>
    /// Scaling by 1.2 and then by 0.8333333, about 1/1.2, brings the row back to its starting size;
    /// the second tween is passed to MyTime.IInvoke with 0.5, the length of the first.
    /// </summary>
    public void CompleteGoalItem(int id)
    {
        // set color green
        items[id].mainImage.color = Color.green;

        iTween.ScaleBy(items[id].PArent.gameObject, new Vector3(1.2f, 1.2f, 1f), 0.5f);
        MyTime.IInvoke(() =>
        {
            iTween.ScaleBy(items[id].PArent.gameObject, new Vector3(0.8333333f, 0.8333333f, 1f), 0.5f);
        }, 0.5f);

    }


    /// <summary>
    /// Only resets the colour; UpdateItem clears the completion flag itself.
    /// </summary>
    public void DEcomplete(int id)
    {
        items[id].mainImage.color = Color.white;
    }

}
