// Stand-in for the prefab assets of the level scene: those loaded from Resources (Farmer/<id>, one per character;
// Weather_<season>) and those the scene's inspector fields point at (plants, builder, pooled rows and icons, the poof,
// the cash and diamond pop-ups).
using System;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class PrefabsLevel
{
    /// <summary>
    /// Shared prefix of every key Register builds for the level's own prefabs and of every path
    /// Load asks Resources for; the trailing slash lets callers pass bare names such as "Row" or
    /// "Plant/3".
    /// </summary>
    public const string Path = "Host/Level/";
    /// <summary>The seeds by product id (ProductsXml), as the seed bar names them.</summary>
    public static readonly string[] SeedNames = { null, "Wheat", "Corn", "Carrot", "Potato", "Tomato", "Strawberry", "Apple", "Orange", "Grape", "Sugarcane", "Cotton" };

    /// <summary>
    /// Registers one builder delegate per prefab key with Player; the farmer and weather keys are
    /// bare names, while every other key starts with Path, so Load(name) asks for the same string,
    /// e.g. Load("Recipe2") reads "Host/Level/Recipe2".
    /// </summary>
    public static void Register()
    {
        // The copy c is needed because a for-loop variable is one variable shared by all
        // iterations: without it every lambda would read id after the loop ends, which is 4, and
        // all three keys would build farmer 4.
        for (int id = 1; id <= 3; id++) { int c = id; Player.RegisterPrefab("Farmer/" + c, () => Farmer(c)); }
        Player.RegisterPrefab("Weather_Spring", Spring);
        Player.RegisterPrefab("Weather_Summer", Summer);
        Player.RegisterPrefab("Weather_Fall", Fall);
        Player.RegisterPrefab("Weather_Winter", Winter);
        // Starts at 1 because slot 0 of SeedNames is null; id 2 registers "Host/Level/Plant/2", an
        // image named "Corn" with sprite "plant_Corn".
        for (int id = 1; id < SeedNames.Length; id++)
        {
            // name is declared inside the loop body, so each lambda captures its own variable and
            // needs no extra copy.
            string name = SeedNames[id];
            Player.RegisterPrefab(Path + "Plant/" + id, () => Img(name, null, Spr("plant_" + name)).gameObject);
        }
        Player.RegisterPrefab(Path + "Builder", () => Node("Builder", null, typeof(Image), typeof(MoveToWaypoint)));
        Player.RegisterPrefab(Path + "GoalItem", () =>
        {
            GameObject item = Node("Item", null);
            Txt("Current", item); Txt("Goal", item); Img("Back", item); Img("Icon", item);
            return item;
        });
        Player.RegisterPrefab(Path + "Row", () =>
        {
            // A pooled warehouse row: Icon, Count and an All button that gets no handler here.
            GameObject row = Node("Row", null, typeof(Image), typeof(Button), typeof(RepositoryItem));
            Img("Icon", row); Txt("Count", row); Btn("All", row, null);
            return row;
        });
        Player.RegisterPrefab(Path + "Missing", () => { GameObject g = Node("Missing", null); Img("Icon", g); return g; });
        Player.RegisterPrefab(Path + "PickUp", () => { GameObject g = Node("PickUp", null); Img("Icon", g); return g; });
        Player.RegisterPrefab(Path + "PickUpAnim", () => Node("PickUpAnim", null));
        Player.RegisterPrefab(Path + "PickUpClick", () => Node("PickUpClick", null));
        Player.RegisterPrefab(Path + "Incoming", () => Node("Incoming", null));
        Player.RegisterPrefab(Path + "Poof", () => Node("Poof", null, typeof(SkeletonAnimation)));
        Player.RegisterPrefab(Path + "MoneyUp", () => { GameObject g = Node("MoneyUp", null); Txt("Value", g); return g; });
        Player.RegisterPrefab(Path + "DiamondUp", () => { GameObject g = Node("DiamondUp", null); Txt("Value", g); return g; });
        // As with the farmers, n pins the input count so that "Recipe1" to "Recipe3" build cards
        // for one, two and three inputs, not three cards for four.
        for (int inputs = 1; inputs <= 3; inputs++) { int n = inputs; Player.RegisterPrefab(Path + "Recipe" + n, () => Recipe(n)); }
    }

    /// <summary>
    /// Resources.Load returns null when nothing is stored at that path, so a wrong name ends up as
    /// a null field on whichever component receives it rather than as an exception here.
    /// </summary>
    public static Transform Load(string name) { return Resources.Load<Transform>(Path + name); }

    /// <summary>A farmer character: Farmer walks with RotateArPlanet, FarmerAnimation plays its two skeletons.</summary>
    static GameObject Farmer(int id)
    {
        GameObject root = Node("Farmer", null, typeof(AudioSource), typeof(BoxCollider2D));
        var anim = root.AddComponent<FarmerAnimation>();
        // _animation is the skeleton on the Body image, whose sprite is "farmer_<id>" for the
        // character ids 1 to 3; _animation2 sits on a separate Tool child.
        anim._animation = Img("Body", root, Spr("farmer_" + id)).gameObject.AddComponent<SkeletonAnimation>();
        anim._animation2 = Node("Tool", root).AddComponent<SkeletonAnimation>();
        anim.Run = "run"; anim.Kasht = "plant"; anim.Bardasht = "harvest"; anim.TreeBardasht = "harvest_tree";
        anim.Idle0 = "idle"; anim.CharecterIdle1 = "idle_1"; anim.CharecterIdle2 = "idle_2";
        anim.Bil = "spade"; anim.Das = "sickle"; anim.Sabad = "basket";
        // RotateArPlanet gets the empty Root child as its BuilderRoot.
        root.AddComponent<RotateArPlanet>().BuilderRoot = Node("Root", root);
        // Unity runs Awake when a component is added to an active object, so adding Farmer last
        // means every component and child above already exists by then.
        root.AddComponent<Farmer>();
        return root;
    }

    /// <summary>Factory card layout for a product with that many inputs: inputs at even children, the product last.</summary>
    static GameObject Recipe(int inputs)
    {
        GameObject root = Node("Recipe", null);
        // Each input adds an Input followed by a Plus, except the last, which is followed by an
        // Arrow: for two inputs the children are Input, Plus, Input, Arrow, Output, with inputs at
        // 0 and 2 and the output at 4, twice the input count.
        for (int i = 0; i < inputs; i++)
        {
            Img("Input", root);
            Img(i < inputs - 1 ? "Plus" : "Arrow", root);
        }
        Img("Output", root);
        return root;
    }

    // The weather effects start hidden; child 0 of an animated effect carries its Animator.
    static GameObject Effect(string name, GameObject parent) { GameObject g = Off(Node(name, parent)); Node("Anim", g, typeof(Animator)); return g; }

    static GameObject Rain(GameObject parent)
    {
        // The RAIN container stays visible while Splash, the Rain group and its four boxes Box0 to
        // Box3 all start hidden.
        GameObject rain = Node("RAIN", parent);
        Off(Node("Splash", rain));
        GameObject drops = Off(Node("Rain", rain));
        for (int i = 0; i < 4; i++) Off(Node("Box" + i, drops));
        return rain;
    }

    static GameObject Spring()
    {
        GameObject root = Node("Weather_Spring", null);
        var w = root.AddComponent<Weather_Spring>();
        // Only Spring uses the Spring_ prefixed field names; its values 3, 20, 3 and 30 are the
        // same ones Summer sets.
        w.Spring_Weather_Probability = 3; w.Spring_Weather_Intervals = 20; w.SpetialEffectPro = 3; w.Weather_Length = 30;
        Rain(root);
        Off(Node("Thunder", root));
        // The hidden Rainbow is created first and the Bow with its SpriteRenderer goes under it,
        // so the bow shows only once Rainbow is activated.
        Node("Bow", Off(Node("Rainbow", root)), typeof(SpriteRenderer));
        Effect("RainyWind", root);
        return root;
    }

    static GameObject Summer()
    {
        GameObject root = Node("Weather_Summer", null);
        var w = root.AddComponent<Weather_Summer>();
        w.Weather_Probability = 3; w.Weather_Intervals = 20; w.SpetialEffectPro = 3; w.Weather_Length = 30;
        Effect("Leaves", root);
        Effect("Wind", root);
        return root;
    }

    static GameObject Fall()
    {
        GameObject root = Node("Weather_Fall", null);
        var w = root.AddComponent<Weather_Fall>();
        // Fall and Winter set no SpetialEffectPro, unlike Spring and Summer, so their components
        // keep whatever value they start with.
        w.Weather_Probability = 3; w.Weather_Intervals = 20; w.Weather_Length = 30;
        Rain(root);
        Off(Node("Thunder", root));
        Effect("Leaves", root);
        Effect("RainyWind", root);
        return root;
    }

    static GameObject Winter()
    {
        GameObject root = Node("Weather_Winter", null);
        var w = root.AddComponent<Weather_Winter>();
        w.Weather_Probability = 3; w.Weather_Intervals = 20; w.Weather_Length = 30;
        // Winter's children in order: SnowWind, Snow, a hidden Thunder, Wind; every one starts
        // hidden.
        Effect("SnowWind", root);
        Effect("Snow", root);
        Off(Node("Thunder", root));
        Effect("Wind", root);
        return root;
    }
}
