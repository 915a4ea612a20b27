// Stand-in for the tutorial overlays of the Unity scene files "Map" and "1": the Tutorial object with the step children
// Tutorial.cs finds by name (each hidden until its step starts; a dialog's button wired to its handler), and the
// tutorial's handler added as one more listener on the scene buttons whose taps a step waits for. The main menu's one
// step is in SceneMenu.
using System;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class Tutorials
{
    /// <summary>
    /// The map's two tutorials: Map_1..3 point at spring, level 1 and the card's start (MapManager and LevelsInformation
    /// pass those taps on); Map_50..53 (after level 2) are four dialogs.
    /// </summary>
    public static Tutorial Map()
    {
        GameObject root = Node("Tutorial", null);
        var t = root.AddComponent<Tutorial>();
        Step(root, "Map_1", "Tap spring");
        Step(root, "Map_2", "Tap level 1");
        Step(root, "Map_3", "Tap Start to play it");
        Step(root, "Map_50", "The workshop makes your car, helicopter, warehouse and builders better", t.Map2_onPArt_50_Clicked);
        Step(root, "Map_51", "The technology screen opens your factories' next levels", t.Map2_onPArt_51_Clicked);
        Step(root, "Map_52", "Pick your farmer under Characters", t.Map2_onPArt_52_Clicked);
        Step(root, "Map_53", "Coins and diamonds are in the shop", t.Map2_onPArt_53_Clicked);
        return t;
    }

    /// <summary>
    /// The level scene's tutorials (Levels starts the one of levels 1, 2 and 3): level 1 with its results steps
    /// (Level_1..27), level 2 (Level_30..44), level 3 (Level_60..63). Runs at the end of the scene's builder: it finds
    /// the scene's buttons by path. It also adds the scene buttons these steps point at that the level had not had:
    /// hiring a builder, and the helicopter with its import panel (taps only: there is no import system).
    /// </summary>
    public static Tutorial Level()
    {
        Transform world = GameObject.Find("Level").transform, hud = GameObject.Find("HUD").transform;
        GameObject root = Node("Tutorial", null);
        var t = root.AddComponent<Tutorial>();
        t.MedalCup = hud.Find("ENDGoalPreview/Cup").gameObject.AddComponent<SortingLayerName>();
        t.NewHighScore = hud.Find("ENDGoalPreview/NewHighScore").gameObject;
        t.RepoBlocker = Off(Img("RepoBlocker", root).gameObject);

        Step(root, "Level_1", "Welcome to your farm!", t.Level_OnPart_1_ButtonClicked);
        Step(root, "Level_2", "These are the products the level asks for|They count once they are in the warehouse",
            t.Level_OnPart_2_Dialog_1_Clicked, t.Level_OnPart_2_Dialog_2_Clicked);
        Step(root, "Level_3", "The sooner you finish, the better your medal|Here are the gold, silver and bronze times",
            t.Level_OnPart_3_Dialog_1_Clicked, t.Level_OnPart_3_Dialog_2_Clicked);
        Step(root, "Level_4", "Your goal: six wheat", t.Level_OnOkGoalClicked);
        Step(root, "Level_5", "This is your cash", t.Level_OnPart_5_Dialog_1_Clicked);
        Step(root, "Level_6", "The clock runs until the goal is met", t.Level_OnPart_6_Dialog_1_Clicked);
        Step(root, "Level_7", "The warehouse keeps the harvest", t.Level_OnPart_7_Dialog_1_Clicked);
        Step(root, "Level_8", "Seeds cost cash; your farmers plant and harvest them", t.Level_OnPart_8_Dialog_1_Clicked);
        GameObject s9 = Step(root, "Level_9", "Tap the wheat seed");
        Step(root, "Level_10", "Buy farm 1 at its sign");
        Step(root, "Level_11", "Tap its four plots to plant");
        GameObject s12 = Step(root, "Level_12", "Tap the wheat seed again");
        GameObject s13 = Step(root, "Level_13", "Buy farm 2 at its sign");
        GameObject s14 = Step(root, "Level_14", "Plant wheat on farm 2");
        // Step 15: the farms are covered (blocker) while the wheat grows; dialog 2's Ok opens when farm 2's crop is ripe.
        GameObject s15 = Step(root, "Level_15", "The wheat is growing, and the clock runs again", t.Level_OnPart_15_dialog1_Clicked);
        Off(Img("blocker", Node("Transparent", Node("Focos", s15))).gameObject);
        GameObject box = s15.transform.Find("DialogBox").gameObject, d2 = Off(Node("Dialog2", box));
        Txt("Text", d2, "Wait for farm 2's wheat to ripen");
        Btn("Ok", d2, t.Level_OnPart_15_dialog2_Clicked).interactable = false;
        Off(Txt("click", d2, "Tap Ok").gameObject);
        Txt("Text", Off(Btn("Dialog3", box, t.Level_OnPart_15_dialog3_Clicked).gameObject), "Ripe! Time to harvest");
        Step(root, "Level_16", "Harvest farm 1's four plots");
        GameObject s17 = Step(root, "Level_17", "Harvest farm 2");
        Step(root, "Level_18", "The farmers take the wheat to the warehouse", t.Level_On_Part_18_DialogClicked);
        Step(root, "Level_19", "Well done!|This is your time", t.EndGame_OnPart_19_Dialog_1_Clicked, t.EndGame_OnPart_19_Dialog_2_Clicked);
        Step(root, "Level_20", "Your medal", t.EndGame_OnPart_20_Dialog_1_Clicked);
        Step(root, "Level_21", "The coins you won", t.EndGame_OnPart_21_Dialog_1_Clicked);
        Step(root, "Level_22", "All your coins", t.EndGame_OnPart_22_Dialog_1_Clicked);
        Step(root, "Level_23", "A better medal later wins the rest of the prize", t.EndGame_OnPart_23_Dialog_1_Clicked);
        Step(root, "Level_24", "A new best time wins more", t.EndGame_OnPart_24_Dialog_1_Clicked);
        Step(root, "Level_25", "Your rank among all players", t.EndGame_OnPart_25_Dialog_1_Clicked);
        Step(root, "Level_26", "Restart plays the level again|Ok goes back to the map",
            t.EndGame_OnPart_26_Dialog_1_Clicked, t.EndGame_OnPart_26_Dialog_2_Clicked);
        Step(root, "Level_27", "Have fun!", t.EndGame_OnPart_27_Dialog_1_Clicked);

        GameObject s30 = Step(root, "Level_30", "Tap the factory's i");
        Step(root, "Level_31", "Build it with cash");
        GameObject s32 = Step(root, "Level_32", "No builder is free: hire one");
        GameObject s33 = Step(root, "Level_33", "Tap the factory's i again");
        Step(root, "Level_34", "Build it with cash");
        GameObject s35 = Step(root, "Level_35", "The factory is built: tap it");
        GameObject s36 = Step(root, "Level_36", "Tap its flour to make some from a wheat");
        GameObject s37 = Step(root, "Level_37", "The flour is in the warehouse: tap it");
        Step(root, "Level_38", "The truck sells what you load on it", t.Level2_OnPart_38_dialog_clicked);
        Step(root, "Level_39", "Tap the flour to load it");
        GameObject s40 = Step(root, "Level_40", "Tap it in the truck to take it back");
        Step(root, "Level_41", "Load it again");
        GameObject s42 = Step(root, "Level_42", "Sell: the truck goes to town");
        Step(root, "Level_43", "The truck brings the cash back|Short of cash? Exchange diamonds in the bank",
            t.Level2_OnPart_43_dialog1_clicked, t.Level2_OnPart_43_dialog2_clicked);
        Step(root, "Level_44", "Open the bank at your cash's +");

        Step(root, "Level_60", "Some products come from other farms by helicopter", t.level3_onPArt_60_DialogClicked);
        GameObject s61 = Step(root, "Level_61", "Tap the helicopter");
        GameObject s62 = Step(root, "Level_62", "Tap the cacao");
        GameObject s63 = Step(root, "Level_63", "Tap Import");

        // The level 1 taps: a seed (steps 9 and 12), farm 2's sign, planting and harvesting farm 2 (farm 1's are counted
        // by ImplantManager).
        foreach (Transform seed in Kids(world.Find("Seeds")))
        {
            Hook(seed, t, t.Level_OnSeedsClicked, s9);
            Hook(seed, t, t.Level_OnSeeds2Clicked, s12);
        }
        Hook(world.Find("Farm2/Sign"), t, t.Level_OnBuyFarm2Clicked, s13);
        foreach (Transform plot in Kids(world.Find("Farm2/Plots")))
            if (plot.name.StartsWith("Plot_"))
            {
                Hook(plot, t, t.Level_OnDrag2Clicked, s14);
                Hook(plot, t, t.Level_OnDrag4Clicked, s17);
            }
        // The level 2 taps: a factory's i (steps 30 and 33), the factory, its product, the warehouse, a truck slot, sell.
        for (int p = 1; p <= 3; p++)
        {
            Transform factory = world.Find("Factory" + p);
            Hook(factory.Find("Info"), t, t.Level2_OnPart_30_i_clicked, s30, s33);
            Hook(factory, t, t.Level2_OnPart_35_clickOnFactory_clicked, s35);
            foreach (Transform slot in Kids(factory.Find("Products")))
                Hook(slot, t, t.Level2_OnPart_35_clickOnFactoryProduct_clicked, s36);
        }
        Hook(world.Find("Warehouse"), t, t.Level2_OnPart_37_clickOnrepository_clicked, s37);
        foreach (Transform slot in Kids(hud.Find("Repository/Truck")))
            Hook(slot, t, t.Level2_OnPart_40_backtorepos_clicked, s40);
        Hook(hud.Find("Repository/Sell"), t, t.Level2_OnPart_42_Gototwon_clicked, s42);

        GameObject bottom = hud.Find("Bottom").gameObject;
        Builder_Manager builders = world.Find("Builders").GetComponent<Builder_Manager>();
        Txt("Text", Hook(Btn("Hire", bottom, builders.AddBuilder).transform, t, t.Level2_OnPart_32_BuyWorker, s32), "Hire a builder");

        // The level 3 taps: the helicopter opens its import panel, where the cacao and Import are tapped.
        GameObject import = Off(Node("Import", hud.gameObject));
        Hook(Btn("Helicopter", bottom, () => import.SetActive(true)).transform, t, t.level3_onPArt_61_HeliccopterClicked, s61);
        Button cacao = Btn("Cacao", import, null);
        cacao.GetComponent<Image>().sprite = Spr("cacao");
        Hook(cacao.transform, t, t.level3_onPArt_62_CacaoCllciekd, s62);
        Hook(Btn("Import", import, () => import.SetActive(false)).transform, t, t.level3_onPArt_63_ImportClciked, s63);
        return t;
    }

    /// <summary>
    /// A step, hidden until Tutorial shows it, with "DialogBox/Dialog1".. one dialog a text ('|' between them), the later
    /// ones hidden. A dialog with a handler is a button tapped to go on; one without tells which tap the step waits for.
    /// </summary>
    static GameObject Step(GameObject root, string name, string texts, params Action[] taps)
    {
        GameObject step = Off(Node(name, root)), box = Node("DialogBox", step);
        string[] lines = texts.Split('|');
        for (int i = 0; i < lines.Length; i++)
        {
            GameObject dialog = i < taps.Length ? Btn("Dialog" + (i + 1), box, taps[i]).gameObject : Node("Dialog" + (i + 1), box);
            Txt("Text", dialog, lines[i]);
            if (i > 0) dialog.SetActive(false);
        }
        return step;
    }

    static Transform[] Kids(Transform t)
    {
        var kids = new Transform[t.childCount];
        for (int i = 0; i < kids.Length; i++) kids[i] = t.GetChild(i);
        return kids;
    }

    /// <summary>
    /// The tutorial hears the scene button's tap (after the button's own listeners) only while one of the steps waiting
    /// for it shows, as the step's overlay lets only that tap through, and not once the tutorial is destroyed (Unity skips
    /// a listener whose target is gone).
    /// </summary>
    static GameObject Hook(Transform button, Tutorial t, Action handler, params GameObject[] steps)
    {
        button.GetComponent<Button>().onClick.AddListener(() => { if (t && Array.Exists(steps, s => s.activeSelf)) handler(); });
        return button.gameObject;
    }
}
