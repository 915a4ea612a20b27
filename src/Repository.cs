/*
 * Counts stored products per id against a capacity that depends on the level, and drives the
 * storage building's door animation and the HUD. RepoIni sets up the state the other members read,
 * including Instance. It reads the active level from secure storage, gets the capacity, zeroes
 * every ProductManager product in Products and BackUPProducts, then replays the saved items
 * through RegisterProduct. RegisterProduct adds one item at a time, while the RegisterOutProduct
 * overloads remove a whole request or roll it back. ShouldCheak switches between capacity checking
 * and an unlimited mode shown through Hud_Manager.ReposInfinity.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class Repository : MonoBehaviour
{
    public Button UpgardeButton;
    private int Capacity;
    private int MaxLevel;
    public int CurrentCapacity;
    private ProductManager.Product[] MyProducts;
    public static Repository Instance;
    private AnbarAnimation Animation;
    public AudioClip AnbarFull;
    public AudioClip clip_Open;



    public GameObject FullSign;

    public GameObject RepositoryUpgradeInfo;
    public Text ReposCurrentLevel;
    public Text ReposNextLevel;
    public Text MoneyUpgradeCost;
    public GameObject ReposFullUpgradeError;
    public GameObject ReposHalfUpgradeError;
    public GameObject ButtonMoney;
    public AudioClip clip_Buy_Cash;


    private int CurrentLevel = 1;
    /// <summary>
    /// Indexed by the current level: at level 3 the next upgrade costs 40.
    /// </summary>
    private int[] UpgradeCost = { 0, 20, 30, 40, 50, 60, 70, 80, 90, 100 };

    public bool ShouldCheak = true;

    void OnDestroy()
    {
        Builder_EventManager.ReturnHomeAction -= BuilderReachToHome;
        Builder_EventManager.GoOutFromHome -= BuilderOutTheHome;
    }

    void Awake()
    {
        // Plain assignment replaces any other handlers on these delegates. OnDestroy removes these
        // two.
        Builder_EventManager.ReturnHomeAction = BuilderReachToHome;
        Builder_EventManager.GoOutFromHome = BuilderOutTheHome;
    }

    private bool IsOpenning = false;
    public void OnREpositoryClicked()
    {

        // IsOpenning blocks repeat taps during the 0.4 s between starting the door animation and
        // opening the HUD storage view with the pause.
        if (IsOpenning == true)
            return;
        IsOpenning = true;
        MyTime.IInvoke(() =>
            {
                Hud_Manager.Instance.OpenRepository(Products);
                Pouse.Instance.PPouseLogic();
                IsOpenning = false;

            }, .4f);
        Animation.OpenTheDoor();
        AudioManager.Instance.PlayEffect(clip_Open, audio);


    }

    /// <summary>
    /// Products is the live stock per id. BackUPProducts counts only items not added from a truck
    /// and is never decremented here; it is what GameGoal.CheakProductGoal receives.
    /// </summary>
    SortedList<int, int> Products;
    SortedList<int, int> BackUPProducts;



    int CurrentCapacityBackUp;
    public void RepoIni(SortedList<int, int> iniItem)
    {
        // int.Parse throws if the stored level is empty or not a number.
        MaxLevel = int.Parse(DataBase.GetSecureString(DataBase.Keys.ActiveRepositoryLevel, MainMenu.FinalAppleId));
        CurrentLevel = MaxLevel;
        Capacity = UpgradeManager.RepositoryGetCapacity(CurrentLevel);
        Animation = transform.parent.FindChild("AnBar").GetComponent<AnbarAnimation>();
        Instance = this;
        CurrentCapacity = 0;
        Products = new SortedList<int, int>();
        BackUPProducts = new SortedList<int, int>();


        MyProducts = ProductManager.Instance.GetProducts();
        for (int i = 0; i < MyProducts.Length; i++)
        {
            Products.Add(MyProducts[i].Id, 0);
        }
        for (int i = 0; i < MyProducts.Length; i++)
        {
            BackUPProducts.Add(MyProducts[i].Id, 0);
        }


        // iniItem maps product id to count. Each unit is replayed with fromTruck false, so saved
        // stock also counts in BackUPProducts. While ShouldCheak is set, units beyond capacity are
        // dropped.
        for (int i = 0; i < iniItem.Count; i++)
        {
            for (int k = 0; k < iniItem[iniItem.Keys[i]]; k++)
            {
                RegisterProduct(iniItem.Keys[i],false);
            }
        }


        CheakRepoButton();
        print(CurrentCapacity);
        Hud_Manager.Instance.RepositoryCapacityUpdate(CurrentCapacity);
    }



    /// <summary>
    /// Does the same reset as RepoIni but reads no level or capacity, then adds one unit of the
    /// first product. It throws if there are no products.
    /// </summary>
    private void Startt()
    {
        CurrentCapacity = 0;
        Products = new SortedList<int, int>();
        BackUPProducts = new SortedList<int, int>();


        MyProducts = ProductManager.Instance.GetProducts();
        for (int i = 0; i < MyProducts.Length; i++)
        {
            Products.Add(MyProducts[i].Id, 0);
        }
        for (int i = 0; i < MyProducts.Length; i++)
        {
            BackUPProducts.Add(MyProducts[i].Id, 0);
        }


        RegisterProduct(MyProducts[0].Id);
    }
    void Update()
    {

    }
    public void RegisterProduct(int productId,bool fromTruck =false)
    {
        // The check runs before adding. At CurrentCapacity == Capacity the item is refused
        // silently, and the add that fills the last slot also tells the HUD the store is full.
        // With Capacity 10 and 9 stored, the item is added and RepoCapacityFull fires; the next
        // item is dropped.
        if (ShouldCheak)
        {
            if (CurrentCapacity >= Capacity)
                return;
            else if (CurrentCapacity == Capacity - 1)
            {
                Hud_Manager.Instance.RepoCapacityFull();
            }
        }
        else
        {
            Hud_Manager.Instance.ReposInfinity();
        }

        if (Products.ContainsKey(productId))
        {
            Products[productId]++;

            if (!fromTruck)
            {
                BackUPProducts[productId]++;
            }
        }
        else
        {
            Products.Add(productId, 1);

            if (!fromTruck)
            {
                BackUPProducts.Add(productId, 1);
            }
        }
        // Only non-truck items update goals and the goal preview, and the preview receives the
        // live Products count.
        if (!fromTruck)
        {
            GameGoal.Instance.CheakProductGoal(BackUPProducts);
            Hud_Manager.Instance.UpdateGoalItemPreviewPanel(productId, Products[productId], fromTruck);
        }

        // CurrentCapacity rises even in unlimited mode, but the HUD count is refreshed only while
        // ShouldCheak is set.
        CurrentCapacity++;
        if (ShouldCheak)
        {
            Hud_Manager.Instance.RepositoryCapacityUpdate(CurrentCapacity);

        }

        Animation.PlayTap();

    }
    /// <summary>
    /// Removes one unit per entry of req, all or nothing, and a duplicated id takes one unit per
    /// occurrence. At the first missing or empty id, the units already taken are put back from
    /// iLis, CurrentCapacity is restored and false is returned. For example, req {5,5} with one
    /// unit of 5 fails on the second entry and 5 goes back to 1.
    /// </summary>
    public bool RegisterOutProduct(int[] req)
    {
        List<int> iLis = new List<int>();
        int capacityBackUp = CurrentCapacity;
        for (int i = 0; i < req.Length; i++)
        {
            if (!Products.ContainsKey(req[i]))
            {
                foreach (var item in iLis)
                {
                    Products[item]++;
                }

                CurrentCapacity = capacityBackUp;
                return false;
            }

            if (Products[req[i]] <= 0)
            {
                foreach (var item in iLis)
                {
                    Products[item]++;
                }
                CurrentCapacity = capacityBackUp;
                return false;
            }

            iLis.Add(req[i]);
            Products[req[i]]--;
            CurrentCapacity--;
        }
        if (ShouldCheak)
        {
            Hud_Manager.Instance.RepositoryCapacityUpdate(CurrentCapacity);
        }
        else
        {
            Hud_Manager.Instance.ReposInfinity();
        }
        return true;
    }

    /// <summary>
    /// Gives the same result as the other overload, but it keeps scanning after a shortage.
    /// dontHave therefore lists every entry of req that found no stock at its turn, and any
    /// shortage rolls back the units taken. On success it refreshes the HUD only while checking and
    /// never calls ReposInfinity.
    /// </summary>
    public bool RegisterOutProduct(int[] req, out List<int> dontHave)
    {
        List<int> iLis = new List<int>();
        dontHave = new List<int>();
        int capacityBackUp = CurrentCapacity;
        for (int i = 0; i < req.Length; i++)
        {
            if (!Products.ContainsKey(req[i]))
            {

                dontHave.Add(req[i]);
                continue;
            }
            else if (Products[req[i]] <= 0)
            {

                dontHave.Add(req[i]);
                continue;
            }
            else
            {
                iLis.Add(req[i]);
                Products[req[i]]--;
                CurrentCapacity--;


                continue;
            }

        }

        if (dontHave.Count == 0)
        {
            if (ShouldCheak)
            {
                Hud_Manager.Instance.RepositoryCapacityUpdate(CurrentCapacity);
            }

            return true;
        }
        foreach (var item in iLis)
        {
            Products[item]++;
        }
        CurrentCapacity = capacityBackUp;
        return false;

    }


    /// <summary>
    /// Only reads and never decrements, so a duplicated id in req passes when just one unit is
    /// stored, unlike RegisterOutProduct.
    /// </summary>
    public bool CheakRegisterOutProduct(int[] req, out List<int> dontHave)
    {
        List<int> iLis = new List<int>();
        dontHave = new List<int>();
        for (int i = 0; i < req.Length; i++)
        {
            if (!Products.ContainsKey(req[i]))
            {

                dontHave.Add(req[i]);
                continue;
            }
            else if (Products[req[i]] <= 0)
            {

                dontHave.Add(req[i]);
                continue;
            }
            else
            {
                iLis.Add(req[i]);
                continue;
            }

        }
        if (dontHave.Count == 0)
        {
            return true;
        }

        return false;

    }


    public int productCount(int productId)
    {
        // The SortedList indexer throws KeyNotFoundException for an id that was never added.
        return Products[productId];
    }

    public SortedList<int, int> GetREpositoryProdoct()
    {
        // Returns the live list rather than a copy, so changes made by callers change the stock.
        return Products;
    }

    public Vector2 GetRepositoryPos()
    {
        return transform.position;
    }
    public int GetCapacity()
    {
        return Capacity;
    }
    void BuilderReachToHome()
    {
        Animation.OpenTheDoorAndclose();
    }
    void BuilderOutTheHome()
    {
        Animation.OpenTheDoorAndclose();
    }


    /// <summary>
    /// Returns true only while checking capacity and at or above it, showing FullSign for 1.5 s. In
    /// unlimited mode it always returns false.
    /// </summary>
    public bool IsFull()
    {
        if (ShouldCheak == true)
        {
            if (CurrentCapacity >= Capacity)
            {
                AudioManager.Instance.PlayEffect(AnbarFull, audio);
                FullSign.SetActive(true);
                MyTime.IInvoke(() => { FullSign.SetActive(false); }, 1.5f);
                return true;
            }
        }
        else
        {
            Hud_Manager.Instance.ReposInfinity();
        }
        return false;
    }

    public void CloseRepo()
    {

        AudioManager.Instance.PlayEffect(clip_Open, audio);
    }


    public void UpgradeRepository()
    {
        CreateInfoForupgarde();
    }

    void CreateInfoForupgarde()
    {
        RepositoryUpgradeInfo.gameObject.SetActive(true);

        ReposCurrentLevel.text = CurrentLevel.ToString();

        ReposNextLevel.text = (CurrentLevel + 1).ToString();
        // Past the last cost (level 10 and up) there is no upgrade to price.
        if (CurrentLevel < UpgradeCost.Length)
            MoneyUpgradeCost.text = UpgradeCost[CurrentLevel].ToString();

    }

    public void OnBuyRepositoryUpgradeClickd(bool diamond)
    {

        ReposHalfUpgradeError.gameObject.SetActive(false);
        ReposFullUpgradeError.gameObject.SetActive(false);
        ButtonMoney.SetActive(true);



        // An upgrade is allowed only while the next level does not pass MaxLevel. The diamond path
        // spends 1 diamond and only raises the level and capacity. The money path pays
        // UpgradeCost[CurrentLevel], refreshes the HUD, closes the info panel and plays a sound.
        if ((CurrentLevel + 1) <= MaxLevel)
        {

            if (diamond)
            {
                if (MoneyManager.Instance.DecreaseDiamond(1))
                {
                    print("beta");
                    CurrentLevel++;
                    Capacity = UpgradeManager.RepositoryGetCapacity(CurrentLevel);



                }
                else
                {
                    print("gama");
                }
            }
            else
            {
                if (MoneyManager.Instance.Decrease(UpgradeCost[CurrentLevel]))
                {
                    print("beta");
                    CurrentLevel++;
                    Capacity = UpgradeManager.RepositoryGetCapacity(CurrentLevel);
                    Hud_Manager.Instance.RepositoryCapacityUpdate(CurrentCapacity);
                    RepositoryUpgradeInfo.gameObject.SetActive(false);
                    AudioManager.Instance.PlayEffect(clip_Buy_Cash, audio);


                }
                else
                {
                    RepositoryUpgradeInfo.gameObject.SetActive(false);
                    print("gama");
                }


            }
        }
        else
        {
            // With 10 costs, level 10 and above counts as the top level and gets the full error.
            // Below that, the stored active level is the limit and the half error is shown.
            if (UpgradeCost.Length - 1 < CurrentLevel)
            {
                UnityAndroidExtras.instance.makeToast("جداکثر ظرفیت", 2);
                print("max level");
                UpgardeButton.interactable = false;
                ReposFullUpgradeError.gameObject.SetActive(true);
                ButtonMoney.SetActive(false);
            }
            else
            {
                UnityAndroidExtras.instance.makeToast("انبار را از کارگاه بیشتر ارتقا دهید", 2);
                UpgardeButton.interactable = false;
                print("more upgrade");
                ReposHalfUpgradeError.gameObject.SetActive(true);
                ButtonMoney.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Chooses the same error panel as OnBuyRepositoryUpgradeClickd, without buying anything or
    /// disabling UpgardeButton.
    /// </summary>
    void CheakRepoButton()
    {
        ReposHalfUpgradeError.gameObject.SetActive(false);
        ReposFullUpgradeError.gameObject.SetActive(false);
        ButtonMoney.SetActive(true);


        if ((CurrentLevel + 1) <= MaxLevel)
        {

        }
        else
        {
            if (UpgradeCost.Length - 1 < CurrentLevel)
            {
                print("max level");

                ReposFullUpgradeError.gameObject.SetActive(true);
                ButtonMoney.SetActive(false);
            }
            else
            {

                print("more upgrade");
                ReposHalfUpgradeError.gameObject.SetActive(true);
                ButtonMoney.SetActive(false);
            }
        }
    }

    public void ForceToCheakCapacity()
    {
        ShouldCheak = true;
    }
    /// <summary>
    /// While unchecked, RegisterProduct and IsFull ignore the limit, but CurrentCapacity keeps
    /// counting. Turning checking back on therefore compares against the full count.
    /// </summary>
    public void ForceNotToCheakCApacity()
    {
        ShouldCheak = false;
        Hud_Manager.Instance.ReposInfinity();

    }

}
