using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class BodySystemLessonTests
{
    LessonScene scene;

    // The standard scene without its default objects; build adds the lesson's objects and fields before Awake.
    LessonScene Scene<T>(Action<GameObject, T> build) where T : UniqueLessonManager
    {
        scene = LessonScene.Build<T>(so => { }, m => build(LessonScene.Find("SceneObjects"), m));
        return scene;
    }

    // A small organ at x; flags "alpha" (a transparent material to switch to), "cut" (a "<name>Corte" child), "anim" (a 2 s clip "<name>Anim").
    static SelectableObject Organ(GameObject parent, string name, float x, string flags = "")
    {
        SelectableObject s = LessonScene.AddSelectable(parent, name, new Vector3(x, 0f, 0f), 0.3f);
        Renderer body = s.renderer;
        s.canAlpha = flags.Contains("alpha");
        if (s.canAlpha) s.transparencySetup.alphableObjects = new[] { new AlphableObject { solidMaterial = body.sharedMaterial, alphaMaterial = new Material(Shader.Find("Transparent/Diffuse")), objectsToSwitchMaterials = new[] { body } } };
        s.canShowDetail = flags.Contains("cut");
        if (s.canShowDetail)
        {
            GameObject cut = LessonScene.Node(s.gameObject, name + "Corte", typeof(MeshRenderer));
            cut.SetActive(false);
            s.detailSetup = new DetailSetup { objectsToHide = new[] { body }, objectsToActivate = new[] { cut } };
        }
        if (flags.Contains("anim"))
        {
            s.gameObject.AddComponent<Animation>().AddClip(new AnimationClip { length = 2f }, name + "Anim");
            s.gameObject.AddComponent<AnimatorControl>();
        }
        return s;
    }

    static void Organs(GameObject parent, string flags, params string[] names)
    {
        for (int i = 0; i < names.Length; i++) Organ(parent, names[i], 0.5f * i + 0.5f, flags);
    }

    static GameObject Go(string name) { return LessonScene.Find(name); }
    static SelectableObject S(string name) { return Go(name).GetComponent<SelectableObject>(); }
    static bool Cut(string name) { return Go(name + "Corte").activeSelf && !Go(name).renderer.enabled; }
    static bool Clear(string name) { return Go(name).renderer.sharedMaterial.shader.name.StartsWith("Transparent"); }
    static string Lit(string name) { return S(name).IsHighlighted() ? S(name).GetLastHighlightColor() : "off"; }
    static string Playing(string name) { AnimatorControl a = Go(name).GetComponent<AnimatorControl>(); return a.IsPlaying() ? a.currentAnimation().name : "paused"; }
    void Select(string name) { scene.SelectManager.Select(S(name)); scene.Run(1); }
    void Next(int times) { for (int i = 0; i < times; i++) { LessonScene.Click("NextTopicBtn"); scene.Run(1); } }
    bool Focused(string name) { scene.RunSeconds(2f); return Vector3.Distance(Go("CameraTarget").transform.position, Go(name).transform.position) < 0.01f; }

    // J30 circulatory: marker texture, system selected and playing, heart cut open; a double click on the heart shows its help and the marker; steps 0/0/1 and 0/1/1 close and reopen the cut.
    [Fact]
    public void Circulatory()
    {
        Texture pt = new Texture2D(1, 1), en = new Texture2D(1, 1);
        Scene<CirculatorioUniqueManager>((so, m) =>
        {
            Organ(so, "Sistema_Circulatorio", 0f, "anim");
            Organ(so, "Coracao", 0.6f, "cut");
            m.heartbeatMarkerFace = LessonScene.Node(Organ(so, "MarcadorBatimento", -0.6f).gameObject, "Face", typeof(MeshRenderer));
            m.heartbeatMarkerFace.renderer.sharedMaterial = new Material(Shader.Find("Diffuse"));
            m.ptTexture = pt;
            m.englishTexture = en;
        });
        Assert.NotNull(Go("AnatomiaBtn"));
        Assert.Same(pt, Go("Face").renderer.sharedMaterial.mainTexture);
        Assert.False(Go("MarcadorBatimento").activeSelf);
        Assert.Same(S("Sistema_Circulatorio"), scene.SelectManager.GetSelected());
        Assert.True(Go("AnimationBar").activeSelf);
        Assert.Equal("Sistema_CirculatorioAnim", Playing("Sistema_Circulatorio"));
        Assert.True(Cut("Coracao"));

        scene.RunSeconds(1.5f);
        scene.DoubleClick(scene.ScreenPointOf(Go("Coracao")));
        Assert.Same(S("Coracao"), scene.SelectManager.GetSelected());
        Assert.True(Go("HelpMessageBox").activeSelf);
        Assert.Equal(MessageStrings.GetMessage("HEART_HELP_MSG"), LessonScene.Find<UILabel>("HelpMessage").text);
        Assert.True(Go("MarcadorBatimento").activeSelf);
        Assert.True(Cut("Coracao"));

        Next(2);
        Assert.False(Cut("Coracao"));
        Select("Coracao");
        Assert.False(Cut("Coracao")); // the help and its cut view come with the first selection only
        Next(3);
        Assert.Equal(new[] { 0, 1, 1 }, new[] { scene.TopicManager.lesson, scene.TopicManager.part, scene.TopicManager.step });
        Assert.True(Cut("Coracao"));
    }

    // J30 digestive: the organs start cut open and the glands transparent; mouth, tongue and pharynx cut views follow each other from the Detail button; selecting the system reopens them.
    [Fact]
    public void Digestive()
    {
        Scene<DigestorioUniqueManager>((so, m) =>
        {
            Organ(so, "SistemaDigestorio", 0f);
            Organs(so, "cut", "Estomago", "IntestinoGrosso", "Boca", "Lingua", "Faringe", "Esofago");
            Organ(so, "GlandulasSalivares", -0.5f, "alpha");
        });
        string[] cut = { "Estomago", "IntestinoGrosso", "Boca", "Lingua", "Faringe", "Esofago" };
        Assert.All(cut, n => Assert.True(Cut(n), n));
        Assert.True(Clear("GlandulasSalivares"));

        Select("Boca");
        LessonScene.Click("Btn2");
        Assert.False(Cut("Boca") || Cut("Lingua") || Cut("Faringe"));
        Assert.True(Cut("Estomago"));
        Select("Lingua");
        LessonScene.Click("Btn2");
        Assert.True(Cut("Boca") && Cut("Lingua") && Cut("Faringe"));

        Select("Estomago");
        LessonScene.Click("Btn2");
        Assert.False(Cut("Estomago"));
        Select("SistemaDigestorio");
        Assert.All(cut, n => Assert.True(Cut(n), n));
    }

    // J30 excretory: step 0/0/1 colours the four organs, 0/0/2 focuses the first and opens its cut, 0/1/2 focuses and colours the third alone.
    [Fact]
    public void Excretory()
    {
        Scene<ExcretorUniqueManager>((so, m) =>
        {
            Organ(so, "Rins", 0f, "cut");
            Organs(so, "", "Ureteres", "Bexiga", "Uretra");
            m.highlights = new[] { S("Rins"), S("Ureteres"), S("Bexiga"), S("Uretra") };
        });
        Assert.NotNull(Go("AnatomiaBtn"));
        Next(2);
        Assert.Equal(new[] { "blue", "red", "green", "purple" }, new[] { Lit("Rins"), Lit("Ureteres"), Lit("Bexiga"), Lit("Uretra") });
        Assert.False(Cut("Rins"));
        Next(1);
        Assert.Equal(new[] { "off", "off", "off", "off" }, new[] { Lit("Rins"), Lit("Ureteres"), Lit("Bexiga"), Lit("Uretra") });
        Assert.True(Cut("Rins"));
        Assert.True(Focused("Rins"));
        scene.Lesson.StepWasSelected(0, 1, 2);
        Assert.Equal(new[] { "off", "off", "green", "off" }, new[] { Lit("Rins"), Lit("Ureteres"), Lit("Bexiga"), Lit("Uretra") });
        Assert.False(Cut("Rins"));
        Assert.True(Focused("Bexiga"));
    }

    // J30 muscular: circulatory or digestive selections clear muscles and skeleton and play their animation, others make them opaque; the intestine's cut view follows the unique actions.
    [Fact]
    public void Muscular()
    {
        Scene<MuscularUniqueManager>((so, m) =>
        {
            Organs(so, "alpha", "Sistema_Muscular", "Sistema_Esqueletico");
            Organs(so, "anim", "Sistema_Circulatorio", "SistemaDigestorio");
            Organ(so, "IntestinoGrosso", -0.5f, "cut");
            Organ(so, "Coracao", -1f);
        });
        Assert.NotNull(Go("AnatomiaBtn"));
        Assert.True(Cut("IntestinoGrosso"));
        Select("Sistema_Circulatorio");
        Assert.True(Clear("Sistema_Muscular") && Clear("Sistema_Esqueletico"));
        Assert.Equal("Sistema_CirculatorioAnim", Playing("Sistema_Circulatorio"));
        Select("Coracao");
        Assert.False(Clear("Sistema_Muscular") || Clear("Sistema_Esqueletico"));
        Select("SistemaDigestorio");
        Assert.True(Clear("Sistema_Muscular") && Clear("Sistema_Esqueletico"));
        Assert.Equal("SistemaDigestorioAnim", Playing("SistemaDigestorio"));
        Assert.True(Go("AnimationBar").activeSelf);

        scene.Lesson.ExecuteUniqueAction("ShowWholeIntestine");
        Assert.False(Cut("IntestinoGrosso"));
        scene.Lesson.ExecuteUniqueAction("ShowCutIntestine");
        Assert.True(Cut("IntestinoGrosso"));
    }

    // J30 nervous and respiratory: an inner part clears the brain or the lungs, any other selection makes them opaque again.
    [Fact]
    public void NervousAndRespiratory()
    {
        Scene<NervosoUniqueManager>((so, m) =>
        {
            Organ(so, "Cerebro", 0f, "alpha");
            Organs(so, "", "Cerebelo", "Medula", "AmigdalaCerebral", "Nervos");
        });
        foreach (string n in new[] { "Cerebelo", "Nervos", "Medula", "Cerebro", "AmigdalaCerebral" })
        {
            Select(n);
            Assert.True(Clear("Cerebro") == (n != "Nervos" && n != "Cerebro"), n);
        }
        Assert.NotNull(Go("AnatomiaBtn"));

        Scene<RespiratorioUniqueManager>((so, m) =>
        {
            Organ(so, "Pulmoes", 0f, "alpha");
            Organs(so, "", "Bronquios", "Traqueia");
        });
        Select("Bronquios");
        Assert.True(Clear("Pulmoes"));
        Select("Traqueia");
        Assert.False(Clear("Pulmoes"));
        Assert.NotNull(Go("AnatomiaBtn"));
    }

    // J30 sensory: selecting the skin system shows only it; another selection hides nothing.
    [Fact]
    public void Sensory()
    {
        Scene<SensorialUniqueManager>((so, m) =>
        {
            Organ(so, "SistemaTegumentario", 0f);
            Organs(so, "", "InnerEar", "CuttedEye", "SistemaTegumentarioAlpha");
        });
        Select("SistemaTegumentario");
        Assert.Equal(new[] { true, false, false, false }, new[] { "SistemaTegumentario", "InnerEar", "CuttedEye", "SistemaTegumentarioAlpha" }.Select(n => Go(n).activeSelf));
        Select("InnerEar");
        Assert.True(Go("InnerEar").activeSelf && Go("SistemaTegumentario").activeSelf);
        Assert.False(Go("CuttedEye").activeSelf);
    }

    // J30 the other systems: the skin detail starts hidden; each Initialize runs and renames the menu button where it does.
    [Fact]
    public void OtherSystemsInitialize()
    {
        Scene<TegumentarUniqueManager>((so, m) => Organs(so, "", "DetailPele", "SistemaTegumentario"));
        Assert.False(Go("DetailPele").activeSelf);
        Assert.True(Go("SistemaTegumentario").activeSelf);
        Assert.NotNull(Go("AnatomiaBtn"));
        Scene<EsqueleticoUniqueManager>((so, m) => Organs(so, "", "Sistema_Esqueletico"));
        Assert.NotNull(Go("AnatomiaBtn"));
        Scene<ReprodutorUniqueManager>((so, m) => Organs(so, "", "Sistema_ReprodutorF"));
        Assert.NotNull(Go("AnatomiaBtn"));
        Scene<EndocrinoUniqueManager>((so, m) => Organs(so, "", "Tireoide"));
        Select("Tireoide");
        Assert.NotNull(Go("MainMenuBtn"));
        Assert.Null(Go("AnatomiaBtn"));
    }
}
