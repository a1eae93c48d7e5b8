/*
 * Builds one lesson scene per test around a lesson manager. It checks what each step or selection
 * shows, plays and highlights, and how far the camera may move. Scene gives each test a build
 * callback that fills SceneObjects and the manager's fields before the manager starts. Sel, Anim,
 * R and Rs make selectables, animated objects and renderers. Step and Select drive the lesson
 * through the manager or the selection manager and run one frame. On, Playing and Lit read back
 * visibility, the current clip and the highlight colour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CellAndChemistryLessonTests
{
    /// <summary>
    /// Set by Scene and read by Step and Select. A second Scene call in the same test replaces it,
    /// so later checks apply to the newer lesson.
    /// </summary>
    LessonScene scene;

    // The standard scene plus what these lessons find by name; build adds the lesson's objects and fields before Awake.
    LessonScene Scene<T>(Action<GameObject, T> build) where T : UniqueLessonManager
    {
        // The first callback adds annotatorCollider beside SceneObjects. The second passes
        // SceneObjects and the manager to the test's own builder.
        scene = LessonScene.Build<T>(so =>
        {
            LessonScene.Node(so.transform.parent.gameObject, "annotatorCollider", typeof(BoxCollider));
        }, m => build(LessonScene.Find("SceneObjects"), m));
        return scene;
    }

    static SelectableObject Sel(GameObject parent, string name, params string[] clips)
    {
        SelectableObject s = LessonScene.AddSelectable(parent, name, Vector3.zero, 1f);
        // A selectable with clips also asks for the animation bar, which the tests expect to see
        // while such a model is shown.
        if (clips.Length > 0) { Anim(s.gameObject, clips); s.showAnimationBar = true; }
        return s;
    }

    static AnimatorControl Anim(GameObject go, params string[] clips)
    {
        Animation a = go.AddComponent<Animation>();
        // Each clip is one second long and stored under its own name, so Playing reports the name
        // given here.
        foreach (string c in clips) a.AddClip(new AnimationClip { name = c, length = 1f }, c);
        return go.AddComponent<AnimatorControl>();
    }

    static GameObject R(GameObject parent, string name, float x = 0f)
    {
        GameObject go = LessonScene.Node(parent, name, typeof(MeshRenderer));
        // Each renderer gets its own new Diffuse material, so colour and alpha checks on one
        // object do not pick up another's changes.
        go.renderer.sharedMaterial = new Material(Shader.Find("Diffuse"));
        go.transform.localPosition = new Vector3(x, 0f, 0f);
        return go;
    }

    /// <summary>
    /// Makes n renderers named name0 to name(n−1) at local x = 0 to n−1; for example, Rs(so,
    /// "Overlay", 8) gives Overlay0 to Overlay7.
    /// </summary>
    static GameObject[] Rs(GameObject parent, string name, int n) { return Enumerable.Range(0, n).Select(i => R(parent, name + i, i)).ToArray(); }
    static GameObject Go(string name) { return LessonScene.Find(name); }
    /// <summary>
    /// Uses activeInHierarchy, so an object counts as hidden when it or any parent is inactive.
    /// </summary>
    static bool On(string name) { return Go(name).activeInHierarchy; }
    static string Playing(string name) { AnimatorControl a = Go(name).GetComponent<AnimatorControl>(); return a.IsPlaying() ? a.currentAnimation().name : "paused"; }
    static string Lit(string name) { SelectableObject s = Go(name).GetComponent<SelectableObject>(); return s.IsHighlighted() ? s.GetLastHighlightColor() : "off"; }
    /// <summary>
    /// The extra frame lets step effects that run per frame appear. Where a test calls
    /// StepWasSelected directly, it checks state before that frame.
    /// </summary>
    void Step(int l, int p, int s) { scene.Lesson.StepWasSelected(l, p, s); scene.Run(1); }
    void Select(string name) { scene.SelectManager.Select(Go(name).GetComponent<SelectableObject>()); scene.Run(1); }

    // J22: renamed menu button, hidden food, ping-pong bacteria; layouts by selection; food only while digesting; step highlights.
    [Fact]
    public void CellTypes()
    {
        Scene<BioCelularUniqueManager>((so, m) =>
        {
            GameObject animal = Sel(so, "CelulaAnimalDigestao", "Digestao").gameObject;
            LessonScene.Node(animal, "animalDigestaoCameraPos");
            LessonScene.Node(animal, "Capsule007");
            Sel(animal, "NucleoloAnimal");
            Sel(animal, "CromatinaAnimal");
            GameObject plant = Sel(so, "CelulaVegetal", "Vegetal").gameObject;
            LessonScene.Node(plant, "vegetalCameraPos");
            SelectableObject chloroplast = Sel(plant, "Biologia_celula_vegetal_Cloroplasto_SelOb");
            chloroplast.canShowDetail = true;
            chloroplast.detailSetup.objectsToActivate = new[] { R(chloroplast.gameObject, "Corte") };
            chloroplast.detailSetup.objectsToActivate[0].SetActive(false);
            LessonScene.Node(Sel(so, "bacteria", "Bacteria").gameObject, "bacteriaCameraPos");
        });
        Assert.NotNull(GameObject.Find("BiologiaCelularMainBtn"));
        Assert.Equal(WrapMode.PingPong, Go("bacteria").animation["Bacteria"].wrapMode);
        // At start only the animal cell and the animation bar show; the food model Capsule007 is
        // hidden.
        Assert.Equal(new[] { true, false, false, true, false }, new[] { "CelulaAnimalDigestao", "CelulaVegetal", "bacteria", "AnimationBar", "Capsule007" }.Select(On));

        // Play shows the food within five frames. About 1.2 s later, past the one-second Digestao
        // clip, the food is hidden again.
        LessonScene.Click("PlayBtn");
        scene.Run(5);
        Assert.True(On("Capsule007"));
        scene.RunSeconds(1.2f);
        Assert.False(On("Capsule007"));

        Select("Biologia_celula_vegetal_Cloroplasto_SelOb");
        // The chloroplast brings up the plant cell and its Corte detail, which was built inactive.
        Assert.Equal(new[] { false, true, false, true }, new[] { "CelulaAnimalDigestao", "CelulaVegetal", "bacteria", "Corte" }.Select(On));
        Select("bacteria");
        Assert.Equal(new[] { false, false, true, false }, new[] { "CelulaAnimalDigestao", "CelulaVegetal", "bacteria", "AnimationBar" }.Select(On));

        // Step 4/0/4 returns to the animal cell and lights the nucleolus green and the chromatin
        // red.
        Step(4, 0, 4);
        Assert.Equal(new[] { true, false, false }, new[] { "CelulaAnimalDigestao", "CelulaVegetal", "bacteria" }.Select(On));
        Assert.Equal("green red", Lit("NucleoloAnimal") + " " + Lit("CromatinaAnimal"));
    }

    // J23: the collider is off outside annotation mode, the duplication parked; each step shows its model, limits the orbit and plays its part.
    [Fact]
    public void Dna()
    {
        Scene<DNAUniqueManager>((so, m) =>
        {
            Sel(so, "AutoDuplicacao11", "Duplicacao");
            GameObject bases = Sel(so, "DNA_Bases").gameObject;
            Sel(bases, "Purinas");
            Sel(bases, "Primidinas");
            Sel(so, "DNA_Espiralizado");
            GameObject rna = Sel(LessonScene.Node(so, "RNA"), "Cena1_001", "Parte1", "Parte2").gameObject;
            // Cena1_001 is left with no mesh renderer of its own; its visible part is the
            // Nucleotideo child.
            UnityEngine.Object.DestroyImmediate(rna.GetComponent<MeshRenderer>());
            R(rna, "Nucleotideo");
            Sel(so, "Cena3_003", "inicio", "Extensao", "termino");
            Sel(so, "SentidoDaDuplicacao");
        });
        // At start only the spiral DNA shows, and annotatorCollider is off.
        Assert.Equal(new[] { false, false, true, false, false, false }, new[] { "annotatorCollider", "DNA_Bases", "DNA_Espiralizado", "AutoDuplicacao11", "Cena1_001", "SentidoDaDuplicacao" }.Select(On));
        Assert.Equal("paused", Playing("AutoDuplicacao11"));

        // After step 0/0/2 and one second for the camera to settle, a 40-degree horizontal turn
        // must leave the camera exactly where it was.
        Step(0, 0, 2);
        scene.RunSeconds(1f);
        Vector3 at = scene.MainCamera.transform.position;
        scene.CameraHover.RotateCamera(40f, 0f);
        Assert.Equal(at, scene.MainCamera.transform.position); // the orbit stays within 30 degrees of the model's front
        Step(0, 0, 3);
        Assert.Equal(new[] { true, false }, new[] { "DNA_Bases", "DNA_Espiralizado" }.Select(On));
        Assert.Equal("blue red", Lit("Purinas") + " " + Lit("Primidinas"));
        // Step 0/1/1 swaps the bases for the RNA model, shows the animation bar and plays Parte1
        // with Nucleotideo hidden.
        Step(0, 1, 1);
        Assert.Equal(new[] { false, true, false, true }, new[] { "DNA_Bases", "Cena1_001", "Nucleotideo", "AnimationBar" }.Select(On));
        Assert.Equal("Parte1", Playing("Cena1_001"));
        Step(0, 3, 3);
        Assert.Equal(new[] { false, true }, new[] { "Cena1_001", "Cena3_003" }.Select(On));
        Assert.Equal("Extensao", Playing("Cena3_003"));

        // Entering annotation mode turns annotatorCollider on, and leaving the mode turns it off
        // again.
        LessonScene.Click("AnnotationBtn");
        scene.Run(1);
        Assert.True(On("annotatorCollider"));
        LessonScene.Click("AnnotationBtn");
        scene.Run(1);
        Assert.False(On("annotatorCollider"));
    }

    // J24: one model of six per scene; mitosis and meiosis phases play; chromatin and classification switch the view.
    [Fact]
    public void CellDivision()
    {
        string[] models = { "Biologia_CelulaAnimal_Mitose", "Biologia_CelulaAnimal_Meiose", "Cromossomo", "ClassificacaoDosCromossomos", "EsquemaMitose", "EsquemaMeiose" };
        Scene<DivisaoUniqueManager>((so, m) =>
        {
            LessonScene.Node(Sel(so, models[0], "Profase", "Metafase", "Anafase", "Telofase").gameObject, "animalMitoseCameraPos");
            LessonScene.Node(Sel(so, models[1], "Leptoteno", "Zigoteno").gameObject, "animalMeioseCameraPos");
            GameObject chromosome = Sel(so, models[2]).gameObject;
            LessonScene.Node(chromosome, "Cromossomo_Mesh");
            Sel(chromosome, "Centromero");
            Sel(chromosome, "Cromatina");
            foreach (string name in models.Skip(3)) Sel(so, name);
        });
        // Joins the names of the visible models, so a single name means only that model shows.
        Func<string> shown = () => string.Join(",", models.Where(On));
        Assert.Equal(models[0], shown());

        Step(1, 0, 2);
        Assert.Equal("Metafase", Playing(models[0]));
        // Selecting the chromatin shows the chromosome model with only Cromatina visible; the mesh
        // and the centromere are hidden.
        Select("Cromatina");
        Assert.Equal("Cromossomo", shown());
        Assert.Equal(new[] { true, false, false }, new[] { "Cromatina", "Cromossomo_Mesh", "Centromero" }.Select(On));
        Select("ClassificacaoDosCromossomos");
        Assert.Equal("ClassificacaoDosCromossomos", shown());
        // Step 2/2/1 switches to the meiosis model and plays its first phase, Leptoteno.
        Step(2, 2, 1);
        Assert.Equal(models[1], shown());
        Assert.Equal("Leptoteno", Playing(models[1]));
        Step(0, 2, 1);
        Assert.Equal("EsquemaMeiose", shown());
    }

    // J25: Dalton hidden, neon looping, table texture by language; step 0/5/6 makes the electron red and blinking; a model jumps to its step, running its step logic.
    [Fact]
    public void AtomicModels()
    {
        Texture[] tex = { new Texture2D(2, 2), new Texture2D(2, 2) };
        Scene<AtomosQuimicaUniqueManager>((so, m) =>
        {
            Sel(so, "Dalton");
            Sel(so, "AtomoNe", "LoopNe001").animation["LoopNe001"].wrapMode = WrapMode.Loop;
            m.eletron = R(so, "Eletron");
            // The blinker starts disabled, with a one-second period and red as its start colour.
            // Step 0/5/6 is expected to enable it.
            BlinkerScript blinker = m.eletron.AddComponent<BlinkerScript>();
            blinker.enabled = false;
            blinker.period = 1f;
            blinker.numberOfBlinks = -1;
            blinker.startColor = Color.red;
            m.energy = R(so, "Energia");
            m.vio = Enumerable.Range(0, 4).Select(i => Sel(so, "Vio" + i).gameObject).ToArray();
            m.tabela_quimicaTex = tex;
            m.tabelaQuimica = R(so, "TabelaQuimica");
        });
        Assert.NotNull(GameObject.Find("ModelosAtomicosBtn"));
        Assert.False(On("Dalton"));
        // The table's texture must be the array entry at the index GetLanguage returns.
        Assert.Same(tex[SelectableObjectsDisplayNames.GetLanguage()], Go("TabelaQuimica").renderer.material.mainTexture);
        // Sel gives each clip one second, so the clip still playing after 2.5 s shows it loops.
        scene.RunSeconds(2.5f);
        Assert.Equal("LoopNe001", Playing("AtomoNe"));

        Renderer electron = Go("Eletron").renderer;
        Step(0, 5, 6);
        Assert.Equal(Color.red, electron.material.GetColor("_OutlineColor"));
        Assert.True(On("Energia") && electron.GetComponent<BlinkerScript>().enabled);
        // Ten frames later the electron's colour has changed, which shows the blinker is running.
        Color a = electron.material.color;
        scene.Run(10);
        Assert.NotEqual(a, electron.material.color);

        // Selecting Dalton jumps the topic to 0/1/0 and runs that step. The electron returns to
        // blue, and Energia and the blinker turn off.
        Select("Dalton");
        Assert.Equal("0/1/0", scene.TopicManager.lesson + "/" + scene.TopicManager.part + "/" + scene.TopicManager.step);
        Assert.Equal(Color.blue, electron.material.color);
        Assert.False(On("Energia") || electron.GetComponent<BlinkerScript>().enabled);
    }

    // J26: steps 0/0/0-1 show one picture only; the others show the table with the step's overlay and move the camera to its view.
    [Fact]
    public void PeriodicTable()
    {
        Scene<TabelaPeriodicaQuimicaUniqueManager>((so, m) =>
        {
            m.overlays = Rs(so, "Overlay", 8);
            m.pics = new[] { Sel(so, "Pic0").gameObject, Sel(so, "Pic1").gameObject };
            m.table = Sel(so, "Tabela").gameObject;
            m.elementLabels = new[] { Sel(so, "Elemento") };
            m.camView = LessonScene.Node(so, "CamView");
            // CamView stands at (0, 3, 4), which is 5 units from the origin because 3² + 4² = 25.
            m.camView.transform.position = new Vector3(0f, 3f, 4f);
            m.camDist = LessonScene.Node(so, "CamDist");
        });
        Func<string> shown = () => string.Join(",", new[] { "Pic0", "Pic1", "Tabela", "Elemento" }.Concat(Enumerable.Range(0, 8).Select(i => "Overlay" + i)).Where(On));
        Step(0, 0, 1);
        Assert.Equal("Pic1", shown());
        Step(0, 1, 5);
        Assert.Equal("Tabela,Elemento,Overlay5", shown());
        // The expected maxDist of 5 equals that distance.
        Assert.Equal(5f, scene.CameraHover.maxDist, 3);
        scene.RunSeconds(1f);
        // After one second the camera sits exactly at CamView.
        Assert.Equal(new Vector3(0f, 3f, 4f), scene.MainCamera.transform.position);
        Step(0, 3, 0);
        Assert.Equal("Tabela,Elemento,Overlay1", shown());
    }

    // J27: NaCl and AlF3 spin; the ionic step moves the electron over two seconds, fades the shell, shows the signs; covalent and metallic clips play.
    [Fact]
    public void ChemicalBonds()
    {
        Scene<LigacoesQuimicasUniqueManager>((so, m) =>
        {
            m.NaCl = LessonScene.Node(so, "NaCl");
            GameObject atoms = LessonScene.Node(m.NaCl, "NaClAtoms");
            m.NaClObjsThatMustBeRotatedButTheirBonesAreFuckingEverything = new[] { atoms };
            // Inicio is a child of Na and Fim a child of Cl, each offset in local x, so the
            // electron's path runs from the Na side to the Cl side.
            m.NaClFugitiveEletronInitialTransform = R(R(atoms, "Na", -1f), "Inicio", -1f);
            m.NaClFugitiveEletronFinalTransform = R(R(atoms, "Cl", 1f), "Fim", -0.5f);
            // The electron starts as a sibling of Inicio under Na.
            m.NaClFugitiveEletron = R(m.NaClFugitiveEletronInitialTransform.transform.parent.gameObject, "Eletron", -1f);
            // One empty array is shared by the NaCl groups the test leaves unused.
            m.NaClSubtitle = m.NaClExtra = m.NaClLayerK = m.NaClLayerL = new GameObject[0];
            m.NaClSignal = Rs(so, "Sinal", 2);
            m.NaClLayerM = Rs(so, "CamadaM", 2);
            m.NaClCamViews = new[] { LessonScene.Node(so, "NaClView") };
            m.Al3F = LessonScene.Node(so, "AlF3");
            m.Al3FObjsThatMustBeRotatedButTheirBonesAreFuckingEverything = Rs(m.Al3F, "AlF3Atom", 2);
            m.Al3FFugitiveEletron = Rs(m.Al3F, "AlEletron", 3);
            // Initial and final marks are one array, so each AlF3 electron starts and ends at the
            // same mark.
            m.Al3FFugitiveEletronInitialTransform = m.Al3FFugitiveEletronFinalTransform = Rs(m.Al3F, "AlMarca", 3);
            m.Al3FSubtitle = m.Al3FSignal = m.Al3FExtra = m.Al3FLayerK = m.Al3FLayerL = new GameObject[0];
            m.Al3FLayerM = Rs(so, "AlCamadaM", 1);
            m.Al3FCamViews = new[] { LessonScene.Node(so, "AlF3View") };
            m.covalente = Anim(LessonScene.Node(so, "H2O"), "Start", "Loop_inicial", "Ligacao").gameObject;
            m.covalenteCamViews = new[] { LessonScene.Node(so, "H2OView") };
            m.p1 = LessonScene.Node(so, "P1");
            m.parent1 = LessonScene.Node(m.covalente, "Parent1");
            m.metal = Anim(LessonScene.Node(so, "Metal"), "Loop").gameObject;
            m.metalCamViews = new[] { LessonScene.Node(so, "MetalView") };
        });
        Transform atoms = Go("NaClAtoms").transform, al = Go("AlF3Atom1").transform;
        float y = atoms.eulerAngles.y;
        // Ten frames turn the NaCl atoms 5 degrees about y.
        scene.Run(10);
        Assert.Equal(y + 5f, atoms.eulerAngles.y, 2);
        Step(0, 1, 4);
        // Step's own frame plus these nine make ten frames again. AlF3Atom1 reads 355, which is
        // 360 − 5.
        scene.Run(9);
        Assert.Equal(355f, al.eulerAngles.y, 2);

        Step(0, 1, 1);
        Vector3 from = Go("Inicio").transform.position, to = Go("Fim").transform.position;
        Renderer electron = Go("Eletron").renderer, sign = Go("Sinal0").renderer, shell = Go("CamadaM1").renderer;
        Assert.Equal(Color.red, electron.material.color);
        // Just under three seconds in, the electron is halfway from Inicio to Fim, and Sinal0's
        // alpha is about 0.5.
        scene.RunSeconds(2.98f);
        Assert.True((electron.transform.position - Vector3.Lerp(from, to, 0.5f)).magnitude < 0.05f);
        Assert.Equal(0.5f, sign.material.color.a, 1);
        // One second later the electron has reached Fim under Cl. CamadaM1 is fully transparent
        // and Sinal0 opaque.
        scene.RunSeconds(1f);
        Assert.True((electron.transform.position - to).magnitude < 0.05f);
        Assert.Equal(0f, shell.material.color.a, 1);
        Assert.Equal(1f, sign.material.color.a, 1);
        Assert.Same(Go("Cl").transform, electron.transform.parent);

        // No frame runs after this call, so Start is checked before the next frame moves on to
        // Loop_inicial.
        scene.Lesson.StepWasSelected(0, 2, 0);
        Assert.Equal("Start", Playing("H2O"));
        scene.Run(1);
        Assert.Equal("Loop_inicial", Playing("H2O"));
        // After that frame, P1 has been moved under Parent1.
        Assert.Same(Go("Parent1").transform, Go("P1").transform.parent);
        Step(0, 3, 0);
        Assert.Equal("Loop", Playing("Metal"));
    }

    // Experiments and close-ups: a 10 s clip that goes on playing when another object is selected.
    static List<SelectableObject> Experiments(GameObject so, string name, int n)
    {
        return Enumerable.Range(0, n).Select(i => Sel(so, name + i, "Clip")).Select(s =>
        {
            // Ten seconds is much longer than the one-second default, so the two-frame checks
            // below can catch a clip mid-play or held by a pause.
            s.animation["Clip"].clip.length = 10f;
            s.GetComponent<AnimatorControl>().keepAnimationGoing = true;
            return s;
        }).ToList();
    }

    static List<SelectableObject> Sels(GameObject so, string name, int n) { return Enumerable.Range(0, n).Select(i => Sel(so, name + i)).ToList(); }

    // J28: each step puts its experiment on the table paused at its start, the next step plays it; the others hide; highlights light.
    [Fact]
    public void MixturesLaboratory()
    {
        Scene<LaboratorioDeMisturasUniqueManager>((so, m) =>
        {
            m.experiments = Experiments(so, "Exp", 3);
            m.highlights = Sels(so, "Destaque", 4);
        });
        // Step 0/0/2 shows only Exp1, paused. It lights Destaque1 to Destaque3, while Destaque0
        // stays off.
        Step(0, 0, 2);
        Assert.Equal("Exp1", string.Join(",", new[] { "Exp0", "Exp1", "Exp2" }.Where(On)));
        Assert.Equal("paused", Playing("Exp1"));
        Assert.Equal("off red blue green", string.Join(" ", new[] { 0, 1, 2, 3 }.Select(i => Lit("Destaque" + i))));
        // The next step plays Exp1's clip and turns Destaque1 off.
        Step(0, 0, 3);
        scene.Run(5);
        Assert.Equal("Clip", Playing("Exp1"));
        Assert.Equal("off", Lit("Destaque1"));

        // Rebuilding replaces scene, so the checks below apply to the DEMO manager.
        Scene<LaboratorioDeMisturasDEMOUniqueManager>((so, m) =>
        {
            m.experiments = Experiments(so, "Exp", 2);
            m.highlights = Sels(so, "Destaque", 10);
        });
        Step(0, 1, 0);
        Assert.Equal(new[] { false, true }, new[] { "Exp0", "Exp1" }.Select(On));
        Assert.Equal("paused", Playing("Exp1"));
        Assert.Equal("red yellow", Lit("Destaque5") + " " + Lit("Destaque9"));
    }

    // J29: experiments and close-ups go on the table per step, held by a delayed pause; each step ends with its camera limits.
    [Fact]
    public void ReactionsLaboratory()
    {
        Scene<LaboratorioDeReacoesUniqueManager>((so, m) =>
        {
            m.experiments = Experiments(so, "Exp", 8);
            m.details = Experiments(so, "Detalhe", 2);
            m.highlights = Sels(so, "Destaque", 30);
        });
        // The lesson starts with a camera maximum distance of 1.6.
        Assert.Equal(1.6f, scene.CameraHover.maxDist);
        Step(0, 1, 3);
        Assert.Equal(new[] { true, false, true, false }, new[] { "Exp0", "Exp1", "Detalhe0", "Detalhe1" }.Select(On));
        // Two frames after step 0/1/3, Exp0 is held at 0.99 of its clip while Detalhe0 keeps
        // playing.
        scene.Run(2);
        Assert.Equal("paused", Playing("Exp0"));
        Assert.Equal(0.99f, Go("Exp0").animation["Clip"].normalizedTime, 2);
        Assert.Equal("Clip", Playing("Detalhe0"));

        // Step 0/1/4 moves to Exp1, which plays at once and is paused two frames later.
        Step(0, 1, 4);
        Assert.Equal(new[] { false, true, false }, new[] { "Exp0", "Exp1", "Detalhe0" }.Select(On));
        Assert.Equal("Clip", Playing("Exp1"));
        scene.Run(2);
        Assert.Equal("paused", Playing("Exp1"));
        Assert.Equal("orange purple", Lit("Destaque5") + " " + Lit("Destaque9"));

        scene.RunSeconds(1f);
        Vector3 at = scene.MainCamera.transform.position;
        // After the camera settles, a turn of −8 on the second axis is refused and a turn of +30
        // is allowed.
        scene.CameraHover.RotateCamera(0f, -8f);
        Assert.Equal(at, scene.MainCamera.transform.position);
        scene.CameraHover.RotateCamera(0f, 30f);
        Assert.NotEqual(at, scene.MainCamera.transform.position);
        Assert.NotNull(GameObject.Find("SceneCenter"));

        // Step 0/4/3 refuses the same +30 turn.
        Step(0, 4, 3);
        scene.RunSeconds(1f);
        at = scene.MainCamera.transform.position;
        scene.CameraHover.RotateCamera(0f, 30f);
        Assert.Equal(at, scene.MainCamera.transform.position); // the step keeps its own 0-10 range
    }
}
