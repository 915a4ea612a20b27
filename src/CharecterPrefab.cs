/*
 * Drives one character button in a store list: a click sends its ID to the store singleton as a
 * purchase request until the button is marked selectable, and as a selection request after that.
 */
using UnityEngine;
using UnityEngine.UI;
using NBidi;

public class CharecterPrefab : MonoBehaviour
{

    public int ID;
    private bool Selectable = false;
    public Text ButtonText;

    public GameObject IsSelected;
    public GameObject MainState;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void OnButtonClicked()
    {
        if (!Selectable)
        {       
            CharecterStore.Instance.OnCharecterBuyedClicked(ID);
        }
        else
        {
            CharecterStore.Instance.OnCharecterSelectionClicked(ID);
        }
    }
    public void SetAsSelectable()
    {
        Selectable = true;
        // NBidi reorders the right-to-left label into visual order before it is shown in the Text
        // component.
        ButtonText.text = NBidi.NBidi.LogicalToVisual("انتخاب");
    }
    public void SetAsNowSelected()
    {
        IsSelected.SetActive(true);
        MainState.SetActive(false);
        SetAsSelectable();

    }
    public void SetAsDeSelected()
    {
        IsSelected.SetActive(false);
        MainState.SetActive(true);
    }
}
