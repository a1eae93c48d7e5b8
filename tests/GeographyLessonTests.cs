/*
 * Tests for the geography lesson managers, built with LessonScene.Build on a standard scene
 * extended with a viewpoint and each lesson's objects. Scene stores the built scene in a field
 * that Next, Step and Pick then drive: clicking the next-topic button, jumping straight to a step,
 * or double-clicking an object after a short wait. Map builds the shared country-map setup used by
 * the political, population and society managers. The assertions read which named objects are
 * active, highlight colours, textures, material colours and plaque sizes.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class GeographyLessonTests
{
    LessonScene scene;

    // The standard scene with a camera spot; build adds the lesson's objects and fields before Awake.
    void Scene<T>(Action<GameObject, T> build) where T : UniqueLessonManager
    {
        // The first callback adds the camera spot to SceneObjects. The second gets the manager, so
        // its fields are filled before Awake.
        scene = LessonScene.Build<T>(so =>
        {
            LessonScene.Node(so, "PontoDeVista").transform.position = new Vector3(0f, 0f, -3f);
        }, m => build(LessonScene.Find("SceneObjects"), m));
    }

    // A map lesson: the "Plaque" template, countries with a "Mesh" child of material MapN, 21 overlays, the map and a names checkbox.
    void Map<T>() where T : GeografiaMapasUniqueManager
    {
        // Each entry is "object name:material name", and the name after the colon names the
        // country's Mesh material.
        string[] countries = { "Brazil:Map1", "USA:Map2", "Saudi Arabia:Map3", "China:Map4", "Chile:Map5", "Antarctica:MapAnt" };
        Scene<T>((so, m) =>
        {
            GameObject plaque = LessonScene.Node(so, "Plaque");
            LessonScene.Node(plaque, "Board", typeof(MeshRenderer));
            LessonScene.Node(plaque, "Label", typeof(UILabel));
            plaque.SetActive(false);
            m.countries = countries.Select((c, i) =>
            {
                // Countries sit 0.2 apart on x, starting at −0.5.
                SelectableObject country = LessonScene.AddSelectable(so, c.Split(':')[0], new Vector3(0.2f * i - 0.5f, 0f, 0f), 0.1f);
                LessonScene.Node(country.gameObject, "Mesh", typeof(MeshRenderer)).renderer.sharedMaterial = new Material(Shader.Find("Diffuse")) { name = c.Split(':')[1] };
                return country;
            }).ToArray();
            m.countries[0].SetDisplayName("Brasil");
            m.countries[1].SetDisplayName("Estados Unidos");
            LessonScene.Node(m.countries[0].gameObject, "Center").transform.localPosition = new Vector3(0f, 0.05f, 0f);
            // Exactly 21 overlays are made, so the highest one used below, Overlay10, is among
            // them.
            m.overlays = Enumerable.Range(0, 21).Select(i => LessonScene.Node(so, "Overlay" + i)).ToArray();
            // The map field is set through reflection because it is looked up on the concrete
            // manager type T.
            typeof(T).GetField("map").SetValue(m, LessonScene.AddSelectable(so, "Mapa", new Vector3(0f, -1f, 0f), 0.01f));
            UICheckbox names = LessonScene.Node(LessonScene.Find("BottomMenu"), "NamesCheckbox", typeof(UICheckbox)).GetComponent<UICheckbox>();
            names.startsChecked = false;
            names.eventReceiver = m.gameObject;
            // Ticking the checkbox calls SetNameTagsActive on the manager.
            names.functionName = "SetNameTagsActive";
        });
    }

    static GameObject Go(string name) { return LessonScene.Find(name); }
    static SelectableObject S(string name) { return Go(name).GetComponent<SelectableObject>(); }
    static SelectableObject[] Row(GameObject so, string prefix, int n, float y) { return Enumerable.Range(0, n).Select(i => LessonScene.AddSelectable(so, prefix + i, new Vector3(0.3f * i - 1f, y, 0f), 0.2f)).ToArray(); }
    static GameObject[] Gos(SelectableObject[] s) { return s.Select(x => x.gameObject).ToArray(); }
    /// <summary>
    /// This gives the names of the active objects with the prefix, sorted and space-joined. An
    /// empty string means none are active.
    /// </summary>
    static string Shown(string prefix) { return string.Join(" ", UnityHost.AllGameObjects.Where(g => g.name.StartsWith(prefix) && g.activeInHierarchy).Select(g => g.name).OrderBy(n => n)); }
    /// <summary>
    /// Each highlight gives its last colour name, or "off" if it is not lit, in array order.
    /// </summary>
    static string Lit(SelectableObject[] h) { return string.Join(" ", h.Select(s => s.IsHighlighted() ? s.GetLastHighlightColor() : "off")); }
    static Color Col(string country) { return Go(country).transform.Find("Mesh").renderer.material.color; }
    static GameObject Plaque(string country) { return Go(country).transform.Find("NamePlaque").gameObject; }
    /// <summary>
    /// Each press of the button gets one frame to take effect.
    /// </summary>
    void Next(int times) { for (int i = 0; i < times; i++) { LessonScene.Click("NextTopicBtn"); scene.Run(1); } }
    void Step(int lesson, int part, int step) { scene.Lesson.StepWasSelected(lesson, part, step); scene.Run(1); }
    static void PtBR() { CultureInfo.CurrentCulture = new CultureInfo("pt-BR"); }
    /// <summary>
    /// The 2 s wait comes before the double-click, which hits the object's screen point.
    /// </summary>
    void Pick(string name) { scene.RunSeconds(2f); scene.DoubleClick(scene.ScreenPointOf(Go(name))); }

    // J37 physical geography: renamed menu button, first item and regular globe; each step its item, details and coloured highlights; tectonic globe in 0/1.
    [Fact]
    public void PhysicalGeography()
    {
        Texture regular = new Texture2D(1, 1), tectonic = new Texture2D(1, 1);
        SelectableObject[] lights = null;
        Scene<GeoFisicaUniqueManager>((so, m) =>
        {
            m.items = Gos(Row(so, "Item", 4, 0f));
            m.details = Gos(Row(so, "Detalhe", 11, 0.5f));
            m.highlights = lights = Row(so, "Regiao", 9, -0.5f);
            // Only Item0 and Item1 can swap textures, so Item1 is the one checked for the tectonic
            // globe.
            m.dinamicTextureElements = new[] { m.items[0].renderer, m.items[1].renderer };
            m.regularGlobe = regular;
            m.tectonicalGlobe = tectonic;
        });
        // The main menu button has been renamed for this lesson.
        Assert.Null(GameObject.Find("MainMenuBtn"));
        Assert.NotNull(GameObject.Find("GeoMainBtn"));
        Assert.Equal("Item0", Shown("Item"));
        Assert.Same(S("Item0"), scene.SelectManager.GetSelected());
        Assert.Same(regular, Go("Item0").renderer.material.mainTexture);

        Next(2);
        Assert.Equal("Item1", Shown("Item"));
        Assert.Equal("blue yellow yellow red red off off off off", Lit(lights));
        Next(1);
        Assert.Equal("blue yellow purple pink red off off off off", Lit(lights));
        Next(1);
        Assert.Equal("Item0", Shown("Item"));
        Assert.Equal("off off off off off off off off off", Lit(lights));
        // Four steps on, Item0 is shown again while Item1 carries the tectonic texture.
        Assert.Same(tectonic, Go("Item1").renderer.material.mainTexture);
        Next(3);
        Assert.Equal("Item3", Shown("Item"));
        Assert.Equal("off off off off off blue off off off", Lit(lights));
        Assert.Same(S("Regiao5"), scene.SelectManager.GetSelected());
        // Three further steps give Item1 the regular texture back.
        Assert.Same(regular, Go("Item1").renderer.material.mainTexture);

        Step(2, 3, 1);
        // Detail and item names are joined, so one string checks both groups.
        Assert.Equal("Detalhe5 Detalhe6 Item2", Shown("Detalhe") + " " + Shown("Item"));
        Step(2, 1, 1);
        Assert.Equal("Detalhe9 Item3", Shown("Detalhe") + " " + Shown("Item"));
    }

    // J38 cartography: one map item per step with its highlights; 0/1/3-5 play the item through the bar; 1/0 plays at half speed.
    [Fact]
    public void Cartography()
    {
        SelectableObject[] lights = null;
        Scene<CartografiaUniqueManager>((so, m) =>
        {
            m.items = Gos(Row(so, "Item", 8, 0f));
            m.highlights = lights = Row(so, "Regiao", 6, -0.5f);
            // Only Item3 to Item6 get a 2 s clip named after the item plus "Anim". Item6 is set to
            // hide the animation bar.
            foreach (GameObject item in m.items.Skip(3).Take(4))
            {
                item.AddComponent<Animation>().AddClip(new AnimationClip { length = 2f }, item.name + "Anim");
                item.AddComponent<AnimatorControl>();
                item.GetComponent<SelectableObject>().showAnimationBar = item.name != "Item6";
            }
        });
        Assert.NotNull(GameObject.Find("GeoMainBtn"));
        Assert.Equal("Item0", Shown("Item"));
        Next(1);
        Assert.Equal("lightBlue red green off off off", Lit(lights));
        Next(3);
        Assert.Equal("Item1", Shown("Item"));
        Assert.Equal("off off off off off off", Lit(lights));

        Step(0, 1, 3);
        scene.RunSeconds(0.5f);
        AnimatorControl item3 = Go("Item3").GetComponent<AnimatorControl>();
        Assert.True(Go("AnimationBar").activeSelf);
        Assert.NotNull(GameObject.Find("PauseBtn"));
        // Precision 1 compares at one decimal place: 0.5 s into the clip after 0.5 s of play.
        Assert.Equal(0.5f, item3.currentAnimation().time, 1);
        Step(0, 1, 5);
        Assert.Equal("Item5", Shown("Item"));
        Assert.True(Go("Item5").GetComponent<AnimatorControl>().IsPlaying());

        Next(2);
        Assert.Equal("Item6", Shown("Item"));
        Assert.False(Go("AnimationBar").activeSelf);
        scene.RunSeconds(1f);
        // Item6 is at 0.5 s after 1 s of play, so it runs at half speed.
        Assert.Equal(0.5f, Go("Item6").GetComponent<AnimatorControl>().currentAnimation().time, 1);
    }

    // J39 name plaques: a copy of "Plaque" per country at its centre, its name in capitals on a board fitted to the text; selection shows one, the names checkbox all.
    [Fact]
    public void CountryNamePlaques()
    {
        Map<GeoPoliticaUniqueManager>();
        // Six plaques are made, one per country, and all start inactive.
        Assert.Equal(6, UnityHost.AllGameObjects.Count(g => g.name == "NamePlaque" && !g.activeSelf));
        Assert.Equal("BRASIL", Plaque("Brazil").transform.Find("Label").GetComponent<UILabel>().text);
        // The board width is letters × 0.5 × 0.012: "BRASIL" has 6 letters, giving 0.036, and
        // "ESTADOS UNIDOS" has 14 characters, giving 0.084.
        Assert.Equal(6 * 0.5f * 0.012f, Plaque("Brazil").transform.Find("Board").localScale.x, 4);
        Assert.Equal(0.084f, Plaque("USA").transform.Find("Board").localScale.x, 4);
        // The plaque sits at the world position of Brazil's Center child.
        Assert.Equal(Go("Center").transform.position, Plaque("Brazil").transform.position);

        Pick("Brazil");
        Assert.Same(S("Brazil"), scene.SelectManager.GetSelected());
        Assert.Equal("NamePlaque", Shown("NamePlaque"));
        Assert.True(Plaque("Brazil").activeSelf);
        Pick("USA");
        Assert.False(Plaque("Brazil").activeSelf);
        Assert.True(Plaque("USA").activeSelf);

        // Once the checkbox is on, a selection leaves all six plaques showing.
        LessonScene.Click("NamesCheckbox");
        Pick("Brazil");
        Assert.Equal(6, UnityHost.AllGameObjects.Count(g => g.name == "NamePlaque" && g.activeSelf));
        LessonScene.Click("NamesCheckbox");
        // Turning the checkbox off again hides every plaque.
        Assert.Equal("", Shown("NamePlaque"));
    }

    // J40 statistics maps: a step restores the map colours, another greys it and shades the table's countries (lower is lighter), read alike under a comma-decimal culture.
    [Fact]
    public void StatisticsMaps()
    {
        try
        {
            Map<GeoPoliticaUniqueManager>();
            // The culture is set after each build, so the steps that follow read their values
            // under pt-BR, which uses a comma as the decimal sign.
            PtBR();
            Next(1);
            Assert.Equal(new Color(0.5921569f, 0.5137255f, 0.627451f), Col("Brazil"));
            Assert.Equal(new Color(0.6627451f, 0.6627451f, 0.6627451f), Col("Antarctica"));
            Assert.Equal("", Shown("Overlay"));
            Next(3);
            Assert.Equal("Overlay1", Shown("Overlay"));
            // Brazil's red value is expected to be 1 − (0.12 + 0.0659)/1.2674 ≈ 0.853, with blue
            // at 1. Lower values come out lighter.
            Assert.Equal(1f - (0.12f + 0.0659f) / 1.2674f, Col("Brazil").r, 4);
            Assert.Equal(1f, Col("Brazil").b);
            Assert.True(Col("Brazil").r > Col("USA").r && Col("USA").r > Col("Saudi Arabia").r);
            // Chile is left at a flat grey of 0.7.
            Assert.Equal(new Color(0.7f, 0.7f, 0.7f), Col("Chile"));
            Next(2);
            Assert.Equal("Overlay3", Shown("Overlay"));
            Assert.Equal(1f - (1f + 0.0304f) / 1.3653f, Col("USA").r, 4);

            Map<GeoPopulacaoUniqueManager>();
            PtBR();
            Next(1);
            Assert.Equal("Overlay0 Overlay2", Shown("Overlay"));
            Assert.Null(scene.SelectManager.GetSelected());
            Assert.Equal(new Color(0.627451f, 0.627451f, 0.627451f), Col("Brazil"));
            Next(1);
            Assert.Equal("Overlay4", Shown("Overlay"));
            Assert.True(Col("USA").r > Col("China").r);
            // The USA is expected at 1 − (0.22 + 0.0171)/1.1351 ≈ 0.791.
            Assert.Equal(1f - (0.22f + 0.0171f) / 1.1351f, Col("USA").r, 4);

            Map<GeoSociedadeUniqueManager>();
            PtBR();
            Next(9);
            Assert.Equal("Overlay10", Shown("Overlay"));
            // Brazil is expected at 1 − (0.77 + 0.5294)/1.9608 ≈ 0.337.
            Assert.Equal(1f - (0.77f + 0.5294f) / 1.9608f, Col("Brazil").r, 4);
        }
        finally { CultureInfo.CurrentCulture = CultureInfo.InvariantCulture; }
    }
}
