using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A screen with the shop and its buy confirmation panel (as on the map): PurchaseProduct hands the
/// chosen trade to CreateBuyConfimation, and PurchaseManager closes the panel through
/// On_BuyConfirmationClicked_Confirmed. The main menu, the workshop and the level's HUD share it.
/// </summary>
public class BuyConfirmationScreen : MonoBehaviour
{
    public RectTransform BuyConfirmation;

    MoneyScreenManager Shop;
    Image BuyConf_Image;
    Image BuyConf_But_Icon;
    Text BuyConf_Descrip;
    Text BuyConf_Value;
    Text BuyConf_Title;
    PurchaseProduct BuyConf_SelectedProduct;

    /// <summary>
    /// Builds the shop's packs and finds the panel's parts; called from the screen's Start.
    /// </summary>
    protected void IniBuyConfirmation(MoneyScreenManager shop)
    {
        Shop = shop;
        Shop.Ini();
        BuyConf_But_Icon = BuyConfirmation.FindChild("DiamondButtton").GetChild(1).GetComponent<Image>();
        BuyConf_Value = BuyConfirmation.FindChild("DiamondButtton").GetChild(0).GetComponent<Text>();
        BuyConf_Title = BuyConfirmation.FindChild("Back/Border/Title/Title").GetComponent<Text>();
        BuyConf_Descrip = BuyConfirmation.FindChild("Description").GetComponent<Text>();
        BuyConf_Image = BuyConfirmation.FindChild("Icone").GetComponent<Image>();
    }

    public void CreateBuyConfimation(Sprite buttonIcon, Sprite Icon, string value, string Desc, string title, PurchaseProduct Selectedpr)
    {
        // The product is kept so the confirm button can finish the purchase later.
        BuyConf_But_Icon.sprite = buttonIcon;
        BuyConf_Descrip.text = Desc;
        BuyConf_Image.sprite = Icon;
        BuyConf_Title.text = title;
        BuyConf_Value.text = value;
        BuyConf_SelectedProduct = Selectedpr;
        JuiceUp.Instance.Scale(BuyConfirmation, 1.2f, 0.5f, false);
        Move.Instance.TweenfloatCAnvasGroupAlpha(BuyConfirmation.GetComponent<CanvasGroup>(), 0, 1f, 0.25f, false);
        BuyConfirmation.gameObject.SetActive(true);
    }

    public void On_BuyConfirmationClicked()
    {
        AudioManager.Instance.ButtonDown();
        // The panel closes only when the product reports a finished trade; a diamond pack waits
        // for the purchase check, which calls On_BuyConfirmationClicked_Confirmed.
        if (BuyConf_SelectedProduct.PurchacedConfirmed())
            On_BuyConfirmationClicked_Confirmed();
    }

    /// <summary>
    /// Saves the currency, then fades the panel out and closes the shop.
    /// </summary>
    public void On_BuyConfirmationClicked_Confirmed()
    {
        MoneyManager.Instance.SaveCurrencyToDB();
        CloseBuyConfirmation(true);
    }

    public void On_Buyconfirmation_Cancel_clicked()
    {
        AudioManager.Instance.ButtonDown();
        CloseBuyConfirmation(false);
    }

    /// <summary>
    /// Hidden after the 0.25 second fade, then alpha and scale are reset so the next opening starts
    /// from a full, unscaled state.
    /// </summary>
    void CloseBuyConfirmation(bool closeShop)
    {
        var temp = BuyConfirmation.GetComponent<CanvasGroup>();
        MyTime.IInvoke_Not_Global(() =>
        {
            BuyConfirmation.gameObject.SetActive(false);
            temp.alpha = 1f;
            BuyConfirmation.localScale = new Vector3(1, 1, 1);
            if (closeShop)
                Shop.MoneyScreenOkClecked();
        }, 0.25f);
        Move.Instance.TweenfloatCAnvasGroupAlpha(temp, 1f, 0f, 0.25f, false);
    }
}
