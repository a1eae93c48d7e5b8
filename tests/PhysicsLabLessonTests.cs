/*
 * Builds the physics lab lessons with LessonScene.Build, filling each lesson manager's fields with
 * generated experiment roots, clips and parts. The tests then check what each selected step shows,
 * plays, highlights and where it moves the camera. Shared helpers create nodes and selectables,
 * attach Animation clips with an AnimatorControl, and read highlight colours. The Labs table
 * drives Electricity(), which stores the built scene in the scene field. Step, Shown and the
 * assertions read that field, so a builder must run before them. The wire-section test runs on a
 * bare UnityHost with no lesson.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class PhysicsLabLessonTests
{
    /// <summary>
    /// Set by Electricity or a test's own Build call, then read by Step and the assertions.
    /// </summary>
    LessonScene scene;

    static GameObject Go(string name) { return LessonScene.Find(name); }
    static GameObject Node(GameObject p, string name, params Type[] t) { return LessonScene.Node(p, name, t); }
    /// <summary>
    /// Selectables sit at height 0.5 at the given x, with size 0.3 unless stated.
    /// </summary>
    static SelectableObject Sel(GameObject p, string name, float x, float size = 0.3f) { return LessonScene.AddSelectable(p, name, new Vector3(x, 0.5f, 0f), size); }
    /// <summary>
    /// Gives the highlight colour name, or "-" when not highlighted, so a row of objects can be
    /// compared as strings.
    /// </summary>
    static string Hl(GameObject go) { SelectableObject s = go.GetComponent<SelectableObject>(); return s.IsHighlighted() ? s.GetLastHighlightColor() : "-"; }
    /// <summary>
    /// Searches inactive descendants too, so hidden experiments stay reachable. First throws if no
    /// descendant has the name.
    /// </summary>
    static GameObject In(string root, string name) { return Go(root).GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject; }

    // Clips "name" (6 s) or "name:seconds", in part order, and the AnimatorControl driving them.
    static AnimatorControl Anim(GameObject go, params string[] clips)
    {
        // For example, "Reostato:8" adds an 8 s clip and "Cone" a 6 s one. Clips are added in
        // listed order, and only after them the AnimatorControl.
        Animation a = go.AddComponent<Animation>();
        foreach (string[] c in clips.Select(c => c.Split(':')))
            a.AddClip(new AnimationClip { name = c[0], length = c.Length > 1 ? float.Parse(c[1], CultureInfo.InvariantCulture) : 6f }, c[0]);
        return go.AddComponent<AnimatorControl>();
    }

    /// <summary>
    /// Each row holds the experiment root's name, the manager's field prefix, its clip list (empty
    /// for none) and its parts. The first character of a part picks its kind, and "a/b" puts b
    /// under the existing child a.
    /// </summary>
    static readonly string[][] Labs =
    {
        new[] { "Experimento_Fisica_01_Raios Gama", "raiosGama", "Raios", "*CaixaChumbo,*PlacaFotografica,*PlacaNegativa,*PlacaPositiva,~allParticles,~AlfaParticles,~BetaParticles,~GamaParticles,~CintilAlfa,~CintilBeta,~CintilGama" },
        new[] { "Experimento_Fisica_021_VidroELa", "estatica2", "", "*Glass_baar,*wool,@modelo_de_eletrizacao_002" },
        new[] { "Experimento_Fisica_02_EstaticaPia", "estatica", "Pia", "*Pente,~Filete,~Filete_atraido" },
        new[] { "Experimento_Fisica_03_Pendulo", "pendulo", "Pendulo", "*EsferaPendulo,*Bastao,EsferaPendulo/cargas,cargasBastao,~penduloGlow,~bastaoGlow" },
        new[] { "Experimento_Fisica_04_Eletroscopio", "eletroscopio", "Eletroscopio", "*Eletroscopio,*Bastao,cargaNegativa,cargaPositiva,~eletroscopioGlow,~bastaoGlow" },
        new[] { "Experimento_Fisica_06_CircuitoEletrico_Chave", "circuitoChave", "TurningOn:1,On:2", "*Bateria,*Chave,*Lampada,!Point light,Eletricidade" },
        new[] { "Experimento Fisica 07_SeccaoFio", "seccaoFio", "Cone", "" },
        new[] { "Experimento_Fisica_10_MotorRudimentar", "motor", "Fase 01 (Loop Inicial),Fase 02 (Movimento Ima),Fase 04 (Loop Fio Girando)", "*Ima,*FioMotor,*Pilha01,*Pilha02,ImaFinalPos,setaI,GigaCube" },
        new[] { "Experimento_Fisica_11_Reostato", "reostato", "Reostato:8", "*Bateria,*Lampada,*Reostato,!Point light,@Experimento Fisica 11_Reostato_Eletricidade" },
        new[] { "Experimento_Fisica_05_CircuitoEletrico_Eletrolise", "eletrolise", "Eletrolise", "*Bateria,*Lampada,*bacia,!Point light,eletroliseCameraPos2,GigaCube" },
        new[] { "Experimento_Fisica_12_CircuitoEletrico_Bussola", "bussola", "TurningOn", "*Bateria,*Bussola,*Chave,Eletricidade" },
    };
    /// <summary>
    /// Finds a root name by field prefix. First throws on an unknown prefix.
    /// </summary>
    static string Root(string field) { return Labs.First(l => l[1] == field)[0]; }

    // The eleven experiments on a bench at z = -20, each with its camera spot 2 + i in front of it; the manager's
    // Center and SelectableChild(ren) fields get the root and its "*" parts ("~" particles, "!" a light, "@" an animated child).
    FisicaEletricaUniqueManager Electricity()
    {
        // The first callback adds nothing. The second receives the manager to fill before the
        // lesson starts.
        scene = LessonScene.Build<FisicaEletricaUniqueManager>(so => { }, m =>
        {
            for (int i = 0; i < Labs.Length; i++)
            {
                GameObject r = Sel(Go("SceneObjects"), Labs[i][0], 0f, 0.1f).gameObject;
                // Roots are lined up 3 apart, from x = -15 for row 0 to 15 for row 10.
                r.transform.localPosition = new Vector3(3f * i - 15f, 0f, -20f);
                if (Labs[i][2] != "") Anim(r, Labs[i][2].Split(','));
                string f = Labs[i][1];
                // Row i's camera spot sits 2 + i in front of it, so the motor, row 7, gets z = -9.
                // seccaoFio's spot is named SeccaoFioCameraPos.
                Node(r, (f == "seccaoFio" ? "SeccaoFio" : f) + "CameraPos").transform.localPosition = new Vector3(0f, 0f, -2f - i);
                List<GameObject> parts = new List<GameObject>();
                foreach (string c in Labs[i][3].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string n = c.Split('/').Last();
                    // With "a/b" the parent is a, found under this root, so a must come earlier in
                    // the same row.
                    GameObject p = c.Contains("/") ? In(Labs[i][0], c.Split('/')[0]) : r;
                    // Starred parts become selectables spaced 0.4 along x in listed order. Only
                    // these go into the manager's array.
                    if (n[0] == '*') parts.Add(Sel(p, n.Substring(1), 0.4f * parts.Count).gameObject);
                    else if (n[0] == '~') Node(p, n.Substring(1), typeof(ParticleSystem), typeof(ParticleSystemRenderer));
                    else if (n[0] == '!') Node(p, n.Substring(1), typeof(Light));
                    else if (n[0] == '@') Anim(Node(p, n.Substring(1)), "Clip:2");
                    else Node(p, n);
                }
                Type t = m.GetType();
                // Fields are set by reflection from the prefix, with the children array found
                // under either the SelectableChilds or the SelectableChildren spelling. A missing
                // field makes GetField return null and the call throw.
                t.GetField(f + "Center").SetValue(m, r);
                (t.GetField(f + "SelectableChilds") ?? t.GetField(f + "SelectableChildren")).SetValue(m, parts.ToArray());
            }
            // The compass gets its own animated child on top of its table row.
            Anim(Node(Go(Root("bussola")), "Compass"), "Experimento Fisica Bussola");
            Go(Root("reostato")).GetComponent<SelectableObject>().showAnimationBar = true;
        }, "Fisica/Eletricidade", "Fisica/Eletricidade_en");
        return (FisicaEletricaUniqueManager)scene.Lesson;
    }

    /// <summary>
    /// Names of the experiment roots currently active, in table order.
    /// </summary>
    string[] Shown() { return Labs.Select(l => l[0]).Where(n => Go(n).activeSelf).ToArray(); }
    /// <summary>
    /// The first AnimatorControl in hierarchy order, inactive ones included, which is the root's
    /// own rather than an "@" child's.
    /// </summary>
    AnimatorControl Ctrl(string field) { return Go(Root(field)).GetComponentsInChildren<AnimatorControl>(true)[0]; }
    /// <summary>
    /// Selects lesson 0 at the given part and step, then runs one frame for the manager to react.
    /// </summary>
    void Step(int part, int step) { scene.TopicManager.SelectStep(0, part, step); scene.Run(1); }

    [Fact] // J31: a double click on a part opens its experiment's first step; each part shows its experiment alone, on the animation bar, the camera gliding to it, its parts highlighted
    public void ElectricityLaboratory()
    {
        Electricity();
        GameObject ima = In(Root("motor"), "Ima");
        // Double-clicking the motor's magnet opens lesson 0, part 5, step 0. Only the motor root
        // is shown, and its control drives the animation bar.
        scene.DoubleClick(scene.ScreenPointOf(ima));
        scene.RunSeconds(1f);
        TopicManager tm = scene.TopicManager;
        Assert.Equal(new[] { 0, 5, 0 }, new[] { tm.lesson, tm.part, tm.step });
        Assert.Equal(new[] { Root("motor") }, Shown());
        Assert.Same(Ctrl("motor"), scene.AnimationManager.GetAnimator());
        Assert.True(Go("AnimationBar").activeSelf);
        // After a second the camera sits one unit along +z from the motor root.
        Assert.Equal(Go(Root("motor")).transform.position + Vector3.forward, scene.MainCamera.transform.position);
        Assert.Equal(new[] { "red", "green", "blue", "blue" }, new[] { "Ima", "FioMotor", "Pilha01", "Pilha02" }.Select(n => Hl(In(Root("motor"), n))));
        Assert.Equal(new Vector3(5f, 5f, 5f), In(Root("motor"), "GigaCube").transform.localScale);
        // One of the active Description labels must hold the motor's text.
        Assert.Contains("Ímã, fio e pilhas formam um motor simples.", UnityHost.AllGameObjects.Where(g => g.name == "Description" && g.activeInHierarchy).Select(g => g.GetComponent<UILabel>().text));

        // Going back a topic shows two experiments together, with the switch circuit held on its
        // On clip and the camera at the wire section.
        LessonScene.Click("PrevTopicBtn");
        scene.RunSeconds(0.6f);
        Assert.Equal(new[] { Root("circuitoChave"), Root("seccaoFio") }, Shown());
        Assert.Equal("On", Ctrl("circuitoChave").currentAnimation().name);
        Assert.Equal(Go(Root("seccaoFio")).transform.position + Vector3.forward, scene.MainCamera.transform.position);
        // Double-clicking the wire section lands on step 2.
        scene.DoubleClick(scene.ScreenPointOf(Go(Root("seccaoFio"))));
        scene.RunSeconds(0.6f);
        Assert.Equal(2, tm.step);

        // Part 0, step 0 clears the motor's highlight and plays the gamma experiment with four
        // colours.
        Step(0, 0);
        Assert.Equal(new[] { Root("raiosGama") }, Shown());
        Assert.Equal("-", Hl(ima));
        Assert.Equal(new[] { "yellow", "green", "red", "blue" }, new[] { "CaixaChumbo", "PlacaFotografica", "PlacaNegativa", "PlacaPositiva" }.Select(n => Hl(In(Root("raiosGama"), n))));
        Assert.True(Ctrl("raiosGama").IsPlaying());
        // Each code is a part digit, a step digit, then a field prefix. "70eletrolise" selects
        // part 7, step 0 and expects only the electrolysis root and its control.
        foreach (string f in new[] { "10estatica2", "12estatica", "20pendulo", "30eletroscopio", "40circuitoChave", "70eletrolise", "80bussola" })
        {
            Step(f[0] - '0', f[1] - '0');
            Assert.Equal(new[] { Root(f.Substring(2)) }, Shown());
            Assert.Same(Ctrl(f.Substring(2)), scene.AnimationManager.GetAnimator());
        }
        // A motor step chosen while annotating orbits at the motor's own camera spot, 9 from its centre, once annotation ends.
        LessonScene.Click("AnnotationBtn");
        Step(5, 0);
        LessonScene.Click("AnnotationBtn");
        scene.RunSeconds(1f);
        Assert.Equal(new[] { 9f, 9f }, new[] { scene.CameraHover.distance, scene.CameraHover.maxDist });
    }

    [Fact] // J31 rule: while an experiment plays, Update follows its clip time (gamma pause near 3 s, charges at half the clip, electrolysis cube from 4 s, rheostat lamp after 3 s)
    public void ElectricityFollowsClipTime()
    {
        Electricity();
        Step(0, 0);
        // The gamma clip pauses itself: after 3.5 s it has stopped at a time between 3 and 3.25.
        scene.RunSeconds(3.5f);
        Assert.False(Ctrl("raiosGama").IsPlaying());
        Assert.InRange(Ctrl("raiosGama").GetCurrentAnimationTime(), 3f, 3.25f);

        // Step 1 of parts 3 and 2 plays 6 s default clips whose charge objects appear at half the
        // clip, 3 s in. They are hidden at 2.8 s and shown by 3.2 s.
        foreach (string[] c in new[] { new[] { "3", "eletroscopio", "cargaNegativa" }, new[] { "2", "pendulo", "cargas" } })
        {
            Step(int.Parse(c[0]), 1);
            scene.RunSeconds(2.8f);
            Assert.False(In(Root(c[1]), c[2]).activeSelf);
            scene.RunSeconds(0.4f);
            Assert.True(In(Root(c[1]), c[2]).activeSelf);
        }

        // The electrolysis cube stays at zero scale until about 4 s and is 5 by 4.2 s.
        Step(7, 1);
        Transform cube = In(Root("eletrolise"), "GigaCube").transform;
        scene.RunSeconds(3.8f);
        Assert.Equal(Vector3.zero, cube.localScale);
        scene.RunSeconds(0.4f);
        Assert.Equal(Vector3.one * 5f, cube.localScale);

        // Part 6, step 0 plays the rheostat's 8 s clip. Its lamp is off at 2.8 s and lit between
        // 0.5 and 2 at 3.8 s.
        Step(6, 0);
        Light lamp = In(Root("reostato"), "Point light").GetComponent<Light>();
        scene.RunSeconds(2.8f);
        Assert.Equal(0f, lamp.intensity);
        scene.RunSeconds(1f);
        Assert.InRange(lamp.intensity, 0.5f, 2f);
    }

    [Fact] // J31 rule: a wire-section particle hides inside a cube's bounds, else shows as its mark says; emitInsideBounds ignores the cubes
    public void WireSectionParticleHidesInsideCubes()
    {
        UnityHost.Reset();
        // A bare wire with a 2 s Cone clip, one cube, and a particle whose single mark spans 0 to
        // 1000 s and asks for a visible renderer.
        GameObject wire = new GameObject("SeccaoFio");
        AnimatorControl clip = Anim(wire, "Cone:2");
        GameObject cube = Node(null, "Cube", typeof(MeshRenderer));
        SeccaoFioParticle p = Node(wire, "Particula", typeof(MeshRenderer), typeof(SeccaoFioParticle)).GetComponent<SeccaoFioParticle>();
        p.animatorControl = clip;
        p.cube = new List<GameObject> { cube };
        p.marks = new List<SeccaoParticleMark> { new SeccaoParticleMark { startTime = 0f, endTime = 1000f, rendererActive = true } };
        // The renderer stays off before the clip plays.
        UnityHost.Frame();
        Assert.False(p.renderer.enabled);
        clip.Play();
        // While playing at x = 3 the particle shows. Moved to x = 0.5 it counts as inside the cube
        // and hides, until emitInsideBounds makes it ignore the cube.
        p.transform.position = new Vector3(3f, 0f, 0f);
        UnityHost.RunFrames(3);
        Assert.True(p.renderer.enabled);
        p.transform.position = new Vector3(0.5f, 0f, 0f);
        UnityHost.Frame();
        Assert.False(p.renderer.enabled);
        p.emitInsideBounds = true;
        UnityHost.Frame();
        Assert.True(p.renderer.enabled);
        Assert.Empty(UnityHost.LoggedExceptions);
    }

    [Fact] // J32: Initialize puts experiment 0 on the table paused; each step selects its experiment alone, plays its part (paused shortly where asked), selects its detail and lights its highlights
    public void ElectromagnetismLaboratory()
    {
        // Clip specs per experiment, and each experiment's first highlight index: highlights 0-3
        // belong to experiment 0, 4-6 to 1, 7-11 to 2 and 12-14 to 3.
        string[] clips = { "Clip", "TurningOn:2,Loop:2", "Start:2,Bolhas:2", "StartLoop:2,MagnetMove:2,SlowMoLoop:2,LoopFinal:2" };
        int[] firstHighlight = { 0, 4, 7, 12, 15 };
        scene = LessonScene.Build<LaboratorioEletromagnetismoUniqueManager>(so => { }, m =>
        {
            m.experiments = Enumerable.Range(0, 4).Select(i => Sel(Go("SceneObjects"), "Experimento" + i, 3f * i)).ToList();
            m.experiments.ForEach(e => Anim(e.gameObject, clips[m.experiments.IndexOf(e)].Split(',')));
            m.details = new List<SelectableObject> { Sel(Go("SceneObjects"), "Detalhe", -3f) };
            // Each highlight is parented to the experiment whose index range holds it. Indexes 9
            // and 13 are named baciaEletrolise and FioMotor.
            m.highlights = Enumerable.Range(0, 15).Select(h => Sel(m.experiments.Single(e => h < firstHighlight[m.experiments.IndexOf(e) + 1] && h >= firstHighlight[m.experiments.IndexOf(e)]).gameObject,
                h == 9 ? "baciaEletrolise" : h == 13 ? "FioMotor" : "Destaque" + h, 0.4f * h)).ToList();
        });
        LaboratorioEletromagnetismoUniqueManager lab = (LaboratorioEletromagnetismoUniqueManager)scene.Lesson;
        scene.RunSeconds(0.1f);
        // After Initialize and 0.1 s, a clip time of about 0.006 shows the first clip was paused
        // almost at once.
        Assert.InRange(lab.experiments[0].animation["Clip"].time, 0.005f, 0.007f);
        // Row fields are: lesson, part and step digits (empty for no selection); experiment index;
        // clip name and playing flag; selected name; highlight colour initials padded with "-" to
        // 15. For example, "101:1:TurningOn False:Experimento1:----brg" selects 1, 0, 1 and
        // expects highlights 4-6 to be b, r, g.
        foreach (string row in new[] { ":0:Clip False:Experimento0:", "000:0:Clip False:Experimento0:ybrg", "101:1:TurningOn False:Experimento1:----brg", "103:1:Loop True:Detalhe:",
            "120:2:Start False:Experimento2:-------ypgrb", "122:2:Start True:baciaEletrolise:", "230:3:StartLoop False:Experimento3:------------rgb", "232:3:MagnetMove True:Experimento3:",
            "233:3:SlowMoLoop True:Experimento3:", "234:3:LoopFinal True:Experimento3:" })
        {
            string[] c = row.Split(':');
            if (c[0] != "") lab.StepWasSelected(c[0][0] - '0', c[0][1] - '0', c[0][2] - '0');
            scene.RunSeconds(0.1f);
            AnimatorControl a = lab.experiments[int.Parse(c[1])].GetComponent<AnimatorControl>();
            Assert.Equal(c[2], a.currentAnimation().name + " " + a.IsPlaying());
            // Only the row's experiment may be active, and the detail only while it is the
            // selection.
            Assert.Equal(new[] { "Experimento" + c[1] }, lab.experiments.Where(e => e.gameObject.activeSelf).Select(e => e.name));
            Assert.Equal(c[3], scene.SelectManager.selected.name);
            Assert.Equal(c[3] == "Detalhe", lab.details[0].gameObject.activeSelf);
            // The first letter of each highlight's colour, or "-" when unlit, in highlight order.
            Assert.Equal(c[4].PadRight(15, '-'), string.Concat(lab.highlights.Select(h => Hl(h.gameObject)[0])));
        }
    }

    [Fact] // J33: steps 0-9 of lesson 0, part 0 show set-up 0-9 alone with its Portuguese label; other steps leave the table
    public void Collisions()
    {
        scene = LessonScene.Build<ColisoesUniqueManager>(so => { }, m =>
        {
            // Ten set-ups, each with a Portuguese and an English label. The Portuguese labels
            // start hidden.
            m.snooker = Node(Go("SceneObjects"), "Sinuca", typeof(SnookerBehaviour)).GetComponent<SnookerBehaviour>();
            m.snooker.setups = Enumerable.Range(0, 10).Select(i => Node(m.snooker.gameObject, "Situacao" + i)).ToList();
            m.snooker.labels3D_pt = m.snooker.setups.Select(s => Node(s, "Rotulo_pt")).ToList();
            m.snooker.labels3D_en = m.snooker.setups.Select(s => Node(s, "Rotulo_en")).ToList();
            m.snooker.labels3D_pt.ForEach(l => l.SetActive(false));
        });
        SnookerBehaviour sb = ((ColisoesUniqueManager)scene.Lesson).snooker;
        for (int i = 0; i < 10; i++)
        {
            scene.Lesson.StepWasSelected(0, 0, i);
            scene.Run(1);
            Assert.Equal(new[] { "Situacao" + i }, sb.setups.Where(s => s.activeSelf).Select(s => s.name));
            // Skip(1) drops the set-up's own transform. Without the inactive flag only active
            // children are listed, so the Portuguese label must be on and the English one off.
            Assert.Equal(new[] { "Rotulo_pt" }, sb.setups[i].GetComponentsInChildren<Transform>().Skip(1).Select(t => t.name));
        }
        // A step of another part leaves the last set-up on, checked without running a frame.
        scene.Lesson.StepWasSelected(0, 1, 0);
        Assert.Equal(new[] { "Situacao9" }, sb.setups.Where(s => s.activeSelf).Select(s => s.name));
    }
}
