using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class PhysicsLabLessonTests
{
    LessonScene scene;

    static GameObject Go(string name) { return LessonScene.Find(name); }
    static GameObject Node(GameObject p, string name, params Type[] t) { return LessonScene.Node(p, name, t); }
    static SelectableObject Sel(GameObject p, string name, float x, float size = 0.3f) { return LessonScene.AddSelectable(p, name, new Vector3(x, 0.5f, 0f), size); }
    static string Hl(GameObject go) { SelectableObject s = go.GetComponent<SelectableObject>(); return s.IsHighlighted() ? s.GetLastHighlightColor() : "-"; }
    static GameObject In(string root, string name) { return Go(root).GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject; }

    // Clips "name" (6 s) or "name:seconds", in part order, and the AnimatorControl driving them.
    static AnimatorControl Anim(GameObject go, params string[] clips)
    {
        Animation a = go.AddComponent<Animation>();
        foreach (string[] c in clips.Select(c => c.Split(':')))
            a.AddClip(new AnimationClip { name = c[0], length = c.Length > 1 ? float.Parse(c[1], CultureInfo.InvariantCulture) : 6f }, c[0]);
        return go.AddComponent<AnimatorControl>();
    }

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
    static string Root(string field) { return Labs.First(l => l[1] == field)[0]; }

    // The eleven experiments on a bench at z = -20, each with its camera spot 2 + i in front of it; the manager's
    // Center and SelectableChild(ren) fields get the root and its "*" parts ("~" particles, "!" a light, "@" an animated child).
    FisicaEletricaUniqueManager Electricity()
    {
        scene = LessonScene.Build<FisicaEletricaUniqueManager>(so => { }, m =>
        {
            for (int i = 0; i < Labs.Length; i++)
            {
                GameObject r = Sel(Go("SceneObjects"), Labs[i][0], 3f * i - 15f, 0.1f).gameObject;
                r.transform.localPosition = new Vector3(3f * i - 15f, 0f, -20f);
                if (Labs[i][2] != "") Anim(r, Labs[i][2].Split(','));
                string f = Labs[i][1];
                Node(r, (f == "seccaoFio" ? "SeccaoFio" : f) + "CameraPos").transform.localPosition = new Vector3(0f, 0f, -2f - i);
                List<GameObject> parts = new List<GameObject>();
                foreach (string c in Labs[i][3].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string n = c.Split('/').Last();
                    GameObject p = c.Contains("/") ? In(Labs[i][0], c.Split('/')[0]) : r;
                    if (n[0] == '*') parts.Add(Sel(p, n.Substring(1), 0.4f * parts.Count).gameObject);
                    else if (n[0] == '~') Node(p, n.Substring(1), typeof(ParticleSystem), typeof(ParticleSystemRenderer));
                    else if (n[0] == '!') Node(p, n.Substring(1), typeof(Light));
                    else if (n[0] == '@') Anim(Node(p, n.Substring(1)), "Clip:2");
                    else Node(p, n);
                }
                Type t = m.GetType();
                t.GetField(f + "Center").SetValue(m, r);
                (t.GetField(f + "SelectableChilds") ?? t.GetField(f + "SelectableChildren")).SetValue(m, parts.ToArray());
            }
            Anim(Node(Go(Root("bussola")), "Compass"), "Experimento Fisica Bussola");
            Go(Root("reostato")).GetComponent<SelectableObject>().showAnimationBar = true;
        }, "Fisica/Eletricidade", "Fisica/Eletricidade_en");
        return (FisicaEletricaUniqueManager)scene.Lesson;
    }

    string[] Shown() { return Labs.Select(l => l[0]).Where(n => Go(n).activeSelf).ToArray(); }
    AnimatorControl Ctrl(string field) { return Go(Root(field)).GetComponent<AnimatorControl>(); }
    void Step(int part, int step) { scene.TopicManager.SelectStep(0, part, step); scene.Run(1); }

    [Fact] // J31: a double click on a part opens its experiment's first step; each part shows its experiment alone, on the animation bar, the camera gliding to it, its parts highlighted
    public void ElectricityLaboratory()
    {
        Electricity();
        GameObject ima = In(Root("motor"), "Ima");
        scene.DoubleClick(scene.ScreenPointOf(ima));
        scene.RunSeconds(1f);
        TopicManager tm = scene.TopicManager;
        Assert.Equal(new[] { 0, 5, 0 }, new[] { tm.lesson, tm.part, tm.step });
        Assert.Equal(new[] { Root("motor") }, Shown());
        Assert.Same(Ctrl("motor"), scene.AnimationManager.GetAnimator());
        Assert.True(Go("AnimationBar").activeSelf);
        Assert.Equal(Go(Root("motor")).transform.position + Vector3.forward, scene.MainCamera.transform.position);
        Assert.Equal(new[] { "red", "green", "blue", "blue" }, new[] { "Ima", "FioMotor", "Pilha01", "Pilha02" }.Select(n => Hl(In(Root("motor"), n))));
        Assert.Equal(new Vector3(5f, 5f, 5f), In(Root("motor"), "GigaCube").transform.localScale);

        Step(0, 0);
        Assert.Equal(new[] { Root("raiosGama") }, Shown());
        Assert.Equal("-", Hl(ima));
        Assert.Equal(new[] { "yellow", "green", "red", "blue" }, new[] { "CaixaChumbo", "PlacaFotografica", "PlacaNegativa", "PlacaPositiva" }.Select(n => Hl(In(Root("raiosGama"), n))));
        Assert.True(Ctrl("raiosGama").IsPlaying());

        Step(4, 2);
        Assert.Equal(new[] { Root("circuitoChave"), Root("seccaoFio") }, Shown());
        Assert.Equal("On", Ctrl("circuitoChave").currentAnimation().name);
        scene.RunSeconds(0.6f);
        Assert.Equal(Go(Root("seccaoFio")).transform.position + Vector3.forward, scene.MainCamera.transform.position);
    }

    [Fact] // J31 rule: while an experiment plays, Update follows its clip time (gamma pause near 3 s, charges at half the clip, electrolysis cube from 4 s, rheostat lamp after 3 s)
    public void ElectricityFollowsClipTime()
    {
        Electricity();
        Step(0, 0);
        scene.RunSeconds(3.5f);
        Assert.False(Ctrl("raiosGama").IsPlaying());
        Assert.InRange(Ctrl("raiosGama").GetCurrentAnimationTime(), 3f, 3.25f);

        foreach (string[] c in new[] { new[] { "3", "eletroscopio", "cargaNegativa" }, new[] { "2", "pendulo", "cargas" } })
        {
            Step(int.Parse(c[0]), 1);
            scene.RunSeconds(2.8f);
            Assert.False(In(Root(c[1]), c[2]).activeSelf);
            scene.RunSeconds(0.4f);
            Assert.True(In(Root(c[1]), c[2]).activeSelf);
        }

        Step(7, 1);
        Transform cube = In(Root("eletrolise"), "GigaCube").transform;
        scene.RunSeconds(3.8f);
        Assert.Equal(Vector3.zero, cube.localScale);
        scene.RunSeconds(0.4f);
        Assert.Equal(Vector3.one * 5f, cube.localScale);

        Step(6, 0);
        Light lamp = In(Root("reostato"), "Point light").GetComponent<Light>();
        scene.RunSeconds(2.8f);
        Assert.Equal(0f, lamp.intensity);
        scene.RunSeconds(1f);
        Assert.InRange(lamp.intensity, 0.5f, 2f);
    }
}
