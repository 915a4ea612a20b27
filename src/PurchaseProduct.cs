/*
 * Drives one shop entry. On Start it reads its pack by ID from the Purchase table chosen by Type
 * and fills in the title, icons, price and amount. For real-money packs it also picks the normal
 * or discounted button. A click builds a description and opens a buy confirmation on the first
 * screen manager present, passing this component along. PurchacedConfirmed settles diamond
 * conversions at once through MoneyManager. For real-money packs it starts a Soomla market
 * purchase, whose result returns through PurchaseManager.
 */
using UnityEngine;
using UnityEngine.UI;

using NBidi;
using Soomla.Store;

public class PurchaseProduct : MonoBehaviour
{
    /// <summary>
    /// The value selects the price table, the icon offset and the purchase path used in Start and
    /// PurchacedConfirmed.
    /// </summary>
    public enum PurchaseType
    {
        Diamond_To_Coins = 0,
        Diamond_To_Money = 1,
        Tooman_To_Diamond = 2
    }

    /// <summary>
    /// Key into the selected Purchase table and, for real-money packs, the payload that
    /// PurchaseManager checks. The icon lookups need it to be at least 1.
    /// </summary>
    public int ID;
    public Text Cost;
    /// <summary>
    /// Diamond price actually charged for conversions: the number shown in Cost after any discount,
    /// parsed once at the end of Start.
    /// </summary>
    private int RealCost;
    public Text Value;
    public Text Title;

    public PurchaseType Type;

    [HideInInspector]
    public int DisValue, SourceCost;

    Sprite MainIcon;
    Sprite ButtonIcon;
    string Description, _Ptitle;
    VirtualCurrencyPack PAckId;

    GameObject MainButton, Discountutton;
    Text DiscountValue;
    Text OldSource, NewSource;
    /// <summary>
    /// True only for real-money packs with a nonzero discount. When set, Cost shows the discounted
    /// price.
    /// </summary>
    bool HaveDiscount;

    void Start()
    {
        // Atlas sprites are addressed by position. Coin packs use ID-1, cash packs ID+5 and
        // real-money packs ID+11, with 21 and 22 as button icons. Example: a real-money pack with
        // ID 2 shows sprite 13.
        Sprite[] loadedIcons = Resources.LoadAll<Sprite>("Currency/altas_buy");
		switch(Type)
		{
			case PurchaseType.Diamond_To_Coins:
				{
                    SourceCost = Purchase.DiamondToCoins[ID].Source;
                    DisValue = Purchase.DiamondToCoins[ID].Dis;
                    // NBidi reorders the logical-order name into visual order for display. Each
                    // underscore is then replaced with the character U+009D.
                    Title.text = NBidi.NBidi.LogicalToVisual(Purchase.DiamondToCoins[ID].Name).Replace('_', '\u009D');
                    MainIcon = loadedIcons[ID - 1];
                    ButtonIcon = loadedIcons[21];
                    break;
                }
			case PurchaseType.Diamond_To_Money:
				{
                    SourceCost = Purchase.DiamondToMoney[ID].Source;
                    DisValue = Purchase.DiamondToMoney[ID].Dis;
                    Title.text = NBidi.NBidi.LogicalToVisual(Purchase.DiamondToMoney[ID].Name).Replace('_', '\u009D');
                    MainIcon = loadedIcons[ID - 1 + 6];
                    ButtonIcon = loadedIcons[21];
                    break;
                }
			case PurchaseType.Tooman_To_Diamond:
				{
                    // Only real-money entries look up the discount and alternate-button children,
                    // so the fields they fill stay null for the other types.
                    DiscountValue = transform.FindChild("Discount/Sorce").GetComponent<Text>();
                    MainButton = transform.FindChild("DiamondButtton").gameObject;
                    Discountutton = transform.FindChild("DiamondButtton2").gameObject;
                    OldSource = Discountutton.transform.FindChild("OldSource").GetComponent<Text>();
                    NewSource = Discountutton.transform.FindChild("NewSource").GetComponent<Text>();

                    SourceCost = Purchase.RialToDiamond[ID].Source;
                    DisValue = Purchase.RialToDiamond[ID].Dis;
                    Title.text = NBidi.NBidi.LogicalToVisual(Purchase.RialToDiamond[ID].Name).Replace('_', '\u009D');
                    MainIcon = loadedIcons[ID - 1 + 12];
                    ButtonIcon = loadedIcons[22];
                    PAckId = Purchase.RialToDiamond[ID].VirtualCurrencyID;

                    if (Purchase.RialToDiamond[ID].Discount != 0)
                    {
                        HaveDiscount = true;
                        Discountutton.SetActive(true);
                        MainButton.SetActive(false);
                        DiscountValue.text = Purchase.RialToDiamond[ID].Discount.ToString();
                        DiscountValue.transform.parent.gameObject.SetActive(true);
                        OldSource.text = Purchase.RialToDiamond[ID].Source.ToString();
                        // Uses integer arithmetic. Source 10000 with Discount 15 gives 10000 -
                        // 1500 = 8500. Source 999 with Discount 10 gives 999 - 99 = 900, because
                        // 9990/100 truncates.
                        NewSource.text = (Purchase.RialToDiamond[ID].Source - ((Purchase.RialToDiamond[ID].Source * Purchase.RialToDiamond[ID].Discount) / 100)).ToString();
                    }
                    else
                    {
                        HaveDiscount = false;
                        Discountutton.SetActive(false);
                        MainButton.SetActive(true);
                        DiscountValue.transform.parent.gameObject.SetActive(false);
                    }
                    break;
                }
        }

        _Ptitle = Title.text;
        transform.FindChild("MainIcon").GetComponent<Image>().sprite = MainIcon;

        // The button icon is set on the second child of DiamondButtton; the discount button's
        // children are not touched here.
        transform.FindChild("DiamondButtton").GetChild(1).GetComponent<Image>().sprite = ButtonIcon;
        if (HaveDiscount)
        {
            Cost.text = NewSource.text;
        }
        else
        {
            Cost.text = SourceCost.ToString();
        }

        Value.text = DisValue.ToString();
        // Parsed from the displayed text so the charged price equals the shown one, which requires
        // Cost to hold a plain integer here.
        RealCost = int.Parse(Cost.text);
	}

    /// <summary>
    /// Reloads a real-money pack from RialToDiamond while reusing the child references and MainIcon
    /// cached by Start. It must therefore run after Start, and only on Tooman_To_Diamond entries,
    /// the only type for which Start sets those references.
    /// </summary>
    public void ReArrangedata()
    {
        SourceCost = Purchase.RialToDiamond[ID].Source;
        DisValue = Purchase.RialToDiamond[ID].Dis;
        Title.text = NBidi.NBidi.LogicalToVisual(Purchase.RialToDiamond[ID].Name).Replace('_', '\u009D');
        PAckId = Purchase.RialToDiamond[ID].VirtualCurrencyID;

        if (Purchase.RialToDiamond[ID].Discount != 0)
        {
            HaveDiscount = true;
            Discountutton.SetActive(true);
            MainButton.SetActive(false);
            DiscountValue.text = NBidi.NBidi.LogicalToVisual("%") + Purchase.RialToDiamond[ID].Discount.ToString();
            DiscountValue.transform.parent.gameObject.SetActive(true);
            OldSource.text = Purchase.RialToDiamond[ID].Source.ToString();
            NewSource.text = (Purchase.RialToDiamond[ID].Source - ((Purchase.RialToDiamond[ID].Source * Purchase.RialToDiamond[ID].Discount) / 100)).ToString();
        }
        else
        {
            HaveDiscount = false;
            Discountutton.SetActive(false);
            MainButton.SetActive(true);
            DiscountValue.transform.parent.gameObject.SetActive(false);
        }

        _Ptitle = Title.text;
        transform.FindChild("MainIcon").GetComponent<Image>().sprite = MainIcon;

        transform.FindChild("DiamondButtton").GetChild(1).GetComponent<Image>().sprite = ButtonIcon;
        if (HaveDiscount)
        {
            Cost.text = NewSource.text;
        }
        else
        {
            Cost.text = SourceCost.ToString();
        }

        Value.text = DisValue.ToString();
    }

    /// <summary>
    /// Builds the description and opens the confirmation on the first manager found: HUD first,
    /// then main menu, map and workshop. This component is passed along with the icons, cost text,
    /// description and title.
    /// </summary>
    public void On_Clicked()
	{
        if (AudioManager.Instance)
        {
            AudioManager.Instance.ButtonDown();
        }

        Description = CreateDecription(Value.text, Type);

        if (Hud_Manager.Instance)
        {
            Hud_Manager.Instance.CreateBuyConfimation(ButtonIcon, MainIcon, Cost.text, Description, _Ptitle,this);
        }
        else if (MainMenu.Instance)
        {
            MainMenu.Instance.CreateBuyConfimation(ButtonIcon, MainIcon, Cost.text, Description, _Ptitle,this);
        }
        else if (MapManager.Instance)
        {
            MapManager.Instance.CreateBuyConfimation(ButtonIcon, MainIcon, Cost.text, Description, _Ptitle,this);
        }
        else if (WorkShopScreenManager.Instance)
        {
            WorkShopScreenManager.Instance.CreateBuyConfimation(ButtonIcon, MainIcon, Cost.text, Description, _Ptitle, this);
        }
    }

    /// <summary>
    /// Each description is the amount placed between two NBidi-converted phrases, with the second
    /// phrase written first. Any other type returns an empty string.
    /// </summary>
    string CreateDecription(string value, PurchaseType _type)
    {
        string Dis = string.Empty;

        if (_type == PurchaseType.Diamond_To_Coins)
        {
            Dis = NBidi.NBidi.LogicalToVisual(" سکه_ای").Replace('_', '\u009D') + value + NBidi.NBidi.LogicalToVisual("بسته  ");
        }
        else if (_type == PurchaseType.Diamond_To_Money)
        {
            Dis = NBidi.NBidi.LogicalToVisual(" اسکناس ") + value + NBidi.NBidi.LogicalToVisual("بسته حاوی ");
        }
        else if (_type == PurchaseType.Tooman_To_Diamond)
        {
            Dis = NBidi.NBidi.LogicalToVisual(" الماس ") + value + NBidi.NBidi.LogicalToVisual("بسته حاوی ");
        }

        return Dis;
    }

    /// <summary>
    /// Applies a confirmed purchase. Diamond conversions charge RealCost diamonds and return true
    /// only when DecreaseDiamonds reports success, crediting the amount in Value. Real-money packs
    /// restart the background IAB service and call StoreInventory.BuyItem with ID as the payload.
    /// They return false because the diamonds arrive later through PurchaseManager after server
    /// validation.
    /// </summary>
    public bool PurchacedConfirmed()
	{
        PurchaseType _Type = Type;
        int source = RealCost;
        print(source);
        int dis = int.Parse(Value.text);

        if (AudioManager.Instance)
        {
            AudioManager.Instance.ButtonDown();
        }

		switch(_Type)
		{
			case PurchaseType.Diamond_To_Coins:
				{
                    if (MoneyManager.Instance.DecreaseDiamonds(source))
                    {
                        MoneyManager.Instance.IncreaseCoins(dis);
                        return true;
                    }
                    break;
                }
			case PurchaseType.Diamond_To_Money:
				{
                    print("@@@@@@1");
                    if (MoneyManager.Instance.DecreaseDiamonds(source))
                    {
                        print("@@@@@@2");
                        MoneyManager.Instance.Increase(dis);
                        return true;
                    }
                    break;
                }
			case PurchaseType.Tooman_To_Diamond:
				{
                    print(PAckId.ItemId);
                    print(PAckId);
                    SoomlaStore.StopIabServiceInBg();
                    SoomlaStore.StartIabServiceInBg();

                    StoreInventory.BuyItem(PAckId.ItemId, ID.ToString());
                    return false;
                }
        }
        return false;
	}
}
