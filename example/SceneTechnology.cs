// Stand-in for the Unity scene file "Technology": the technology screen (TechnologyManager) with its scroll panel,
// which the script fills with one factory card per factory (the host-built prefabs below), and the back button.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class SceneTechnology
{
    public const string FactoryPrefabPath = "Host/Technology/Factory";
    public const string RowPrefabPath = "Host/Technology/Row_";   // + the number of inputs (1 to 3)

    public static void Build()
    {
        Common.Audio();
        GameObject root = Node("Technology", null);
        var tech = root.AddComponent<TechnologyManager>();
        tech.TehnologyClip = new AudioClip { name = "technology", length = 60 };
        tech.GrayScaleFactoryMaterial = new Material { name = "grey" };
        // The scene's three card prefabs differ only in height (more product rows); here one card serves all three.
        tech.FactoryObjectPrefab = tech.FactoryObjectPrefab1 = tech.FactoryObjectPrefab2 = Resources.Load<Transform>(FactoryPrefabPath);
        tech.Product_0 = Resources.Load<Transform>(RowPrefabPath + 1);
        tech.Product_1 = Resources.Load<Transform>(RowPrefabPath + 2);
        tech.Product_2 = Resources.Load<Transform>(RowPrefabPath + 3);
        Node("Panel", Node("FirstCulumnScrollVew", Node("FactoryTech", root), typeof(ScrollRect)));
        Btn("Back", root, tech.OnBackClicked);
    }

    /// <summary>A factory card: "Title" (child 0 the name), "Products" (the rows) and "Levels" (images 0, 2, 4 with a lock overlay each; 1 and 3 arrows).</summary>
    public static GameObject FactoryPrefab()
    {
        GameObject root = Node("Factory", null);
        Txt("Text", Node("Title", root));
        Node("Products", root);
        GameObject levels = Node("Levels", root);
        for (int i = 1; i <= 3; i++)
        {
            if (i > 1) Img("Arrow", levels);
            Img("Lock", Img("Level_" + i, levels).gameObject, Spr("lock")).enabled = false;
        }
        return root;
    }

    /// <summary>A product row: the inputs at children 0, 2, 4, a "+" or the arrow between them, the product last.</summary>
    public static GameObject RowPrefab(int inputs)
    {
        GameObject root = Node("Row", null);
        for (int i = 0; i < inputs; i++)
        {
            Img("Input", root);
            Img(i + 1 < inputs ? "Plus" : "Arrow", root);
        }
        Img("Product", root);
        return root;
    }
}
