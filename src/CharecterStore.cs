using UnityEngine;

/// <summary>
/// The farmer characters panel on the map (MapManager.CharceterRoot). Character 1 is owned from the
/// start. The owned ids and the selection have no DataBase key, so they are kept in PlayerPrefs.
/// </summary>
public class CharecterStore : MonoBehaviour
{
    public static CharecterStore Instance;
    public CharecterPrefab[] Charecters;
    // Coin price per character, indexed by ID - 1.
    public int[] Prices;

    // The farmer the level loads (Farmer/<id>).
    public static int SelectedCharecter
    {
        get { return PlayerPrefs.GetInt("SelectedCharecter", 1); }
    }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        foreach (CharecterPrefab c in Charecters)
        {
            if (!IsOwned(c.ID))
            {
                c.ButtonText.text = Prices[c.ID - 1].ToString();
            }
            else if (c.ID == SelectedCharecter)
            {
                c.SetAsNowSelected();
            }
            else
            {
                c.SetAsSelectable();
                c.SetAsDeSelected();
            }
        }
    }

    bool IsOwned(int ID)
    {
        return ("," + PlayerPrefs.GetString("OwnedCharecters", "1,")).Contains("," + ID + ",");
    }

    public void OnCharecterBuyedClicked(int ID)
    {
        AudioManager.Instance.ButtonDown();
        if (!MoneyManager.Instance.DecreaseCoins(Prices[ID - 1]))
            return;
        PlayerPrefs.SetString("OwnedCharecters", PlayerPrefs.GetString("OwnedCharecters", "1,") + ID + ",");

        string username = DataBase.GetSecureString(DataBase.Keys.Username, MainMenu.FinalAppleId);
        if (username != "-1")
        {
            Client.Instance.SetCharecterBuy(username, ID);
        }
        UnityAnalyticsIntegration.PurchasedCharacters(ID);

        foreach (CharecterPrefab c in Charecters)
        {
            if (c.ID == ID)
                c.SetAsSelectable();
        }
    }

    public void OnCharecterSelectionClicked(int ID)
    {
        AudioManager.Instance.ButtonDown();
        PlayerPrefs.SetInt("SelectedCharecter", ID);
        foreach (CharecterPrefab c in Charecters)
        {
            if (c.ID == ID)
                c.SetAsNowSelected();
            else
                c.SetAsDeSelected();
        }
    }

    public void OnCloseClicked()
    {
        AudioManager.Instance.ButtonDown();
        gameObject.SetActive(false);
    }
}
