/*
 * Exercises the animation bar end to end. Each fact builds a fresh lesson scene with the two-part
 * Virus animation, 3 s in all, and selects the Virus by double click. It then clicks bar buttons,
 * sets the slider or moves the mouse, and runs scene time before asserting on the AnimatorControl,
 * button sprites, the camera or effect controls. Build's optional callback adds extra components
 * and settings before the scene starts, and SelectVirus adds the double click. Press clicks first
 * and then runs the scene, so what follows it sees the state that many seconds later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class AnimationBarTests
{
    /// <summary>
    /// These helpers look their object up by name on every use and never keep it in a field.
    /// </summary>
    static GameObject Go(string name) { return LessonScene.Find(name); }
    static string Sprite(string name) { return LessonScene.Find<UISprite>(name).spriteName; }
    static UISlider Slider { get { return LessonScene.Find<UISlider>("AnimationSlider"); } }
    static AnimatorControl Animator { get { return LessonScene.Find<AnimatorControl>("Virus"); } }

    /// <summary>
    /// The click lands before any time passes. The given seconds of scene time then run, so
    /// pressing play with 1 leaves the animation about 1 s in.
    /// </summary>
    static void Press(LessonScene s, string button, float seconds) { LessonScene.Click(button); s.RunSeconds(seconds); }

    /// <summary>
    /// Holding the thumb is what lets a slider value seek the animator; a value set without it is
    /// overwritten on the next frame (see TheSliderSeeksOnlyWhileTheThumbIsHeld). No frame runs
    /// between press, set and release.
    /// </summary>
    static void Drag(float value)
    {
        Go("AnimSliderThumb").SendMessage("OnPress", true);
        Slider.sliderValue = value;
        Go("AnimSliderThumb").SendMessage("OnPress", false);
    }

    /// <summary>
    /// Makes a named child of parent with a MeshRenderer and a new Diffuse material. The optional
    /// extra component type is added before T, so it already exists when T is added. T is then tied
    /// to the given animator and returned so its marks can be set.
    /// </summary>
    static T Effect<T>(GameObject parent, string name, AnimatorControl animator, Type more = null) where T : Tween
    {
        GameObject go = LessonScene.Node(parent, name, typeof(MeshRenderer));
        go.GetComponent<Renderer>().sharedMaterial = new Material(Shader.Find("Diffuse"));
        if (more != null) go.AddComponent(more);
        T t = go.AddComponent<T>();
        t.animatorControl = animator;
        return t;
    }

    // The default scene; "Virus" animated in two parts (Entrada 2 s, Saida 1 s, 30 fps: 90 frames), with camera guides.
    static LessonScene Build(Action<GameObject, AnimatorControl> effects = null)
    {
        return LessonScene.Build(objects =>
        {
            LessonScene.AddDefaultObjects(objects);
            GameObject virus = Go("Virus");
            Animation animation = virus.AddComponent<Animation>();
            animation.AddClip(new AnimationClip { length = 2f, frameRate = 30f }, "Entrada");
            animation.AddClip(new AnimationClip { length = 1f, frameRate = 30f }, "Saida");
            SelectableObject so = virus.GetComponent<SelectableObject>();
            so.showAnimationBar = true;
            // The camera goes to this guide on selection; TheCameraButtonFollowsTheGuides expects
            // exactly (2, 1, 3) right after the double click.
            so.cameraGuideForAnimation = LessonScene.Node(objects, "GuiaCamera");
            so.cameraGuideForAnimation.transform.position = new Vector3(2f, 1f, 3f);
            so.cameraTargetForAnimation = virus;
            AnimatorControl animator = virus.AddComponent<AnimatorControl>();
            // This runs inside the build callback, so controls and settings such as
            // keepAnimationGoing are in place before the scene starts.
            if (effects != null) effects(objects, animator);
        });
    }

    static LessonScene SelectVirus(Action<GameObject, AnimatorControl> effects = null)
    {
        LessonScene s = Build(effects);
        s.DoubleClick(s.ScreenPointOf(Go("Virus")));
        return s;
    }

    [Fact] // J11: selecting shows the bar; play/pause switch the button, forward/rewind change part, the slider follows, a part's end is heard
    public void TheBarPlaysPausesAndStepsThroughParts()
    {
        LessonScene s = Build();
        Assert.False(Go("AnimationBar").activeSelf);
        s.DoubleClick(s.ScreenPointOf(Go("Virus")));
        Assert.True(Go("AnimationBar").activeSelf);
        Assert.False(Go("AnimationSpeedBar").activeSelf);
        Assert.Equal("ButtonBarLeftUp", Sprite("PlayBtn"));
        // One second of the 3 s whole gives a slider near 1/3 and a time near 1; the ranges allow
        // for frame steps.
        Press(s, "PlayBtn", 1f);
        Assert.Equal("ButtonBarLeftDown", Sprite("PauseBtn"));
        Assert.Equal("Entrada", Animator.currentAnimation().name);
        Assert.InRange(Animator.GetCurrentAnimationTime(), 0.98f, 1.06f);
        Assert.InRange(Slider.sliderValue, 0.32f, 0.35f);
        Press(s, "PauseBtn", 0.5f);
        float paused = Animator.GetCurrentAnimationTime();
        // A paused animation must not move over another 0.5 s.
        s.RunSeconds(0.5f);
        Assert.Equal(paused, Animator.GetCurrentAnimationTime());
        Assert.Equal("ButtonBarLeftUp", Sprite("PlayBtn"));
        // Forward jumps to Saida. Then 0.5 s plus 0.6 s passes its 1 s end, where playback stops,
        // the play sprite returns and the slider sits at exactly 1.
        Press(s, "ForwardBtn", 0.5f);
        Assert.Equal("Saida", Animator.currentAnimation().name);
        s.RunSeconds(0.6f);
        Assert.False(Animator.IsPlaying());
        Assert.Equal("ButtonBarLeftUp", Sprite("PlayBtn"));
        Assert.Equal(1f, Slider.sliderValue);
        Press(s, "RewindBtn", 0.2f);
        Assert.Equal("Entrada", Animator.currentAnimation().name);
        Assert.True(Animator.IsPlaying());
        // Played as a whole from Entrada, 2 s carry past Entrada's end into Saida, which is still
        // playing.
        Animator.PlayWholeAnimationFromPart("Entrada");
        s.RunSeconds(2f);
        Assert.Equal("Saida", Animator.currentAnimation().name);
        Assert.True(Animator.IsPlaying());
    }

    [Fact] // J11: the slider seeks only while its thumb is held; dragged to the very end it goes back to the first part
    public void TheSliderSeeksOnlyWhileTheThumbIsHeld()
    {
        LessonScene s = SelectVirus();
        Press(s, "PlayBtn", 0.5f);
        Press(s, "PauseBtn", 0.1f);
        // This is set without holding the thumb. After one frame the slider shows the animator
        // again: 0.5 s of 3 s is about 0.167, and the part is still Entrada.
        Slider.sliderValue = 0.8f;
        s.Run(1);
        Assert.Equal("Entrada", Animator.currentAnimation().name);
        Assert.InRange(Slider.sliderValue, 0.16f, 0.19f);
        // With the thumb held, 0.8 × 3 s seeks to 2.4 s, which is past Entrada's 2 s and so in
        // Saida. GetCurrentAnimationTime counts from the start of the whole animation.
        Drag(0.8f);
        Assert.Equal("Saida", Animator.currentAnimation().name);
        Assert.Equal(2.4f, Animator.GetCurrentAnimationTime(), 3);
        // Seeking to the very end goes back to Entrada, with the clip's own time at 0.
        Drag(1f);
        Assert.Equal("Entrada", Animator.currentAnimation().name);
        Assert.Equal(0f, Animator.currentAnimation().time);
    }

    [Fact] // J11: the clock opens the speeds; a speed button marks itself and sets the speed, which pausing keeps
    public void SpeedButtonsSetAndMarkTheSpeed()
    {
        LessonScene s = SelectVirus();
        // Speed 1 is marked before any speed is chosen.
        Assert.Equal("ButtonBarMiddleDown", Sprite("SpeedBtn1"));
        Press(s, "ClockBtn", 0.1f);
        Assert.True(Go("AnimationSpeedBar").activeSelf);
        Assert.Equal("ButtonBarMiddleDown", Sprite("ClockBtn"));
        // This is clicked with no time run, and SpeedBtn2 follows it; only the last speed chosen
        // stays marked.
        LessonScene.Click("SpeedBtn14");
        Press(s, "SpeedBtn2", 0.1f);
        Assert.Equal(new[] { "ButtonBarMiddleUp", "ButtonBarMiddleUp", "ButtonBarMiddleDown" }, new[] { "SpeedBtn1", "SpeedBtn14", "SpeedBtn2" }.Select(Sprite));
        Press(s, "PlayBtn", 0.1f);
        Press(s, "PauseBtn", 0.1f);
        float pausedAt = Animator.GetCurrentAnimationTime();
        // Changing the speed while paused leaves the time where it was.
        Press(s, "SpeedBtn4", 0.2f);
        Assert.Equal(pausedAt, Animator.GetCurrentAnimationTime());
        Press(s, "SpeedBtn2", 0.1f);
        // Trace: 0.1 s played at speed 2 gave 0.2 s, and the paused presses added nothing. Another
        // 0.5 s at speed 2 adds 1.0, so the time is about 1.2.
        Press(s, "PlayBtn", 0.5f);
        Assert.Equal(2f, Animator.GetAnimationVelocity());
        Assert.InRange(Animator.GetCurrentAnimationTime(), 1.15f, 1.3f);
        // A second click on the clock closes the speed bar and unmarks the clock.
        Press(s, "ClockBtn", 0.1f);
        Assert.False(Go("AnimationSpeedBar").activeSelf);
        Assert.Equal("ButtonBarMiddleUp", Sprite("ClockBtn"));
    }

    [Fact] // J11: after a drag the camera button looks at the object, or follows its guides when it has them
    public void TheCameraButtonFollowsTheGuides()
    {
        LessonScene s = SelectVirus();
        Assert.Equal(new Vector3(2f, 1f, 3f), s.MainCamera.transform.position);
        // This is a 40-pixel drag to the right with the left button held, run one frame at each
        // position.
        UnityHost.SetMousePosition(new Vector3(100f, 100f, 0f));
        UnityHost.SetMouseButton(0, true);
        s.Run(1);
        UnityHost.SetMousePosition(new Vector3(140f, 100f, 0f));
        s.Run(1);
        UnityHost.SetMouseButton(0, false);
        // After the drag, a guide that moves is not followed: two frames later the camera is not
        // on it.
        Go("GuiaCamera").transform.position = new Vector3(2f, 2f, 3f);
        s.Run(2);
        Assert.NotEqual(new Vector3(2f, 2f, 3f), s.MainCamera.transform.position);
        SelectableObject virus = Go("Virus").GetComponent<SelectableObject>();
        // With no guide, the camera button gets 2 s and must end within 0.01 of (2, 0, 1).
        virus.cameraGuideForAnimation = null;
        Press(s, "CameraBtn", 2f);
        Assert.True(Vector3.Distance(new Vector3(2f, 0f, 1f), s.MainCamera.transform.position) < 0.01f);
        // With the guide back, 0.1 s is enough for the camera to stand exactly on it at (2, 2, 3).
        virus.cameraGuideForAnimation = Go("GuiaCamera");
        Press(s, "CameraBtn", 0.1f);
        Assert.Equal(new Vector3(2f, 2f, 3f), s.MainCamera.transform.position);
    }

    [Fact] // J11: selecting another object hides the bar and stops the animation, unless it is kept going
    public void LeavingTheObjectStopsTheAnimationUnlessKeptGoing()
    {
        // Each pass builds its own scene, so the two settings do not affect each other.
        foreach (bool keep in new[] { false, true })
        {
            LessonScene s = SelectVirus((objects, animator) => animator.keepAnimationGoing = keep);
            Press(s, "PlayBtn", 0.5f);
            // Selecting Luz hides the bar. Both the Animation component and the animator keep
            // playing only when keepAnimationGoing is true.
            s.DoubleClick(s.ScreenPointOf(Go("Luz")));
            Assert.Equal("Luz", s.SelectManager.GetSelected().name);
            Assert.False(Go("AnimationBar").activeSelf);
            Assert.Equal(keep, Go("Virus").GetComponent<Animation>().isPlaying);
            Assert.Equal(keep, Animator.IsPlaying());
        }
    }

    // Colour over frames 0-30, light 30-60, renderer off then on at 45, transform 0-60, alpha 60-90, smoke 30-60, children on from 30.
    static void Effects(GameObject objects, AnimatorControl animator)
    {
        // startTime is left at its default, so the white-to-red colour mark ends at frame 30 and
        // writes two named properties.
        ColorControl colorControl = Effect<ColorControl>(objects, "Cor", animator);
        colorControl.marks = new List<ColorMark> { new ColorMark { endTime = 30, startColor = Color.white, endColor = Color.red, properties = new List<string> { "_OutlineColor", "_RimColor" } } };
        // The outline starts black, so finding it equal to the main colour later shows that the
        // mark wrote it.
        colorControl.renderer.sharedMaterial.SetColor("_OutlineColor", Color.black);
        LightIntensityControl light = Effect<LightIntensityControl>(objects, "Lampada", animator, typeof(Light));
        light.lights = new[] { light.GetComponent<Light>() };
        light.marks = new List<LightMark> { new LightMark { startTime = 30, endTime = 60, endIntensity = 2f } };
        Effect<RendererControl>(objects, "Membrana", animator).marks = new List<RendererMark> { new RendererMark { endTime = 45 }, new RendererMark { startTime = 45, endTime = 90, rendererActive = true } };
        // De is left where it was created. Para is moved to x 6, turned 90° about y and scaled 3,
        // and Movel goes from De's pose to Para's over frames 0 to 60.
        GameObject from = LessonScene.Node(objects, "De"), to = LessonScene.Node(objects, "Para");
        to.transform.position = new Vector3(6f, 0f, 0f);
        to.transform.eulerAngles = new Vector3(0f, 90f, 0f);
        to.transform.localScale = Vector3.one * 3f;
        Effect<TransformControl>(objects, "Movel", animator).marks = new List<TransformMark> { new TransformMark { endTime = 60, startTransform = from.transform, endTransform = to.transform } };
        Effect<VisibilityControl>(objects, "Fantasma", animator).marks = new List<VisibilityMark> { new VisibilityMark { startTime = 60, endTime = 90, startAlpha = 1f, endAlpha = 0f } };
        Effect<SmokeControl>(objects, "Fumaca", animator, typeof(ParticleSystem)).marks = new List<SmokeMark> { new SmokeMark { startTime = 30, endTime = 60 } };
        ActiveObjectsControl active = Effect<ActiveObjectsControl>(objects, "Grupo", animator);
        // Membro is the only child controlled: inactive up to frame 30 and active from 30 to 90.
        active.childrenToControl = new[] { LessonScene.Node(active.gameObject, "Membro") };
        active.marks = new List<ActiveControlMark> { new ActiveControlMark { endTime = 30 }, new ActiveControlMark { startTime = 30, endTime = 90, goActive = true } };
        // This mark names the Entrada part and covers frames 50 to 80.
        Effect<RendererControl>(objects, "Capsula", animator).marks = new List<RendererMark> { new RendererMark { targetAnimation = "Entrada", startTime = 50, endTime = 80 } };
    }

    [Fact] // J12: as the animator's frame passes each mark, each control's property follows
    public void EffectsFollowTheAnimatorsFrame()
    {
        LessonScene s = SelectVirus(Effects);
        Material color = LessonScene.Find<Renderer>("Cor").material;
        Light light = LessonScene.Find<Light>("Lampada");
        Renderer membrane = LessonScene.Find<Renderer>("Membrana");
        Transform mover = Go("Movel").transform;
        ParticleSystem smoke = LessonScene.Find<ParticleSystem>("Fumaca");
        // At frame 0 each control already holds its first mark: the membrane is off, Membro is
        // inactive and the smoke does not emit.
        Assert.False(membrane.enabled);
        Assert.False(Go("Membro").activeSelf);
        Assert.False(smoke.enableEmission);
        // 0.5 s is frame 15. The colour is halfway from white to red, so green is 1 − 0.5 = 0.5.
        // Movel is a quarter of the way along its move, 6 × 15/60 = 1.5.
        Press(s, "PlayBtn", 0.5f);
        Assert.InRange(color.color.g, 0.45f, 0.55f);
        // The outline gets the same colour as the main colour. _RimColor is not added to a
        // material that lacks it.
        Assert.Equal(color.color, color.GetColor("_OutlineColor"));
        Assert.False(color.HasProperty("_RimColor"));
        Assert.InRange(mover.position.x, 1.4f, 1.6f);
        Assert.False(Go("Membro").activeSelf);
        // At 1.6 s (frame 48) the colour mark is done, so the colour is red. The light is 18 of 30
        // frames in, so 0.6 × 2 = 1.2 when ramping from 0. The membrane is on past frame 45,
        // Membro is on past 30, and the smoke emits inside 30 to 60.
        s.RunSeconds(1.1f);
        Assert.Equal(Color.red, color.color);
        Assert.InRange(light.intensity, 1.1f, 1.3f);
        Assert.True(membrane.enabled);
        Assert.False(LessonScene.Find<Renderer>("Capsula").enabled);
        Assert.True(Go("Membro").activeSelf);
        Assert.True(smoke.enableEmission);
        Assert.True(smoke.particleCount > 0);
        // At 2.1 s Entrada is over, and Movel holds Para's full position, rotation and scale.
        s.RunSeconds(0.5f);
        Assert.Equal(new Vector3(6f, 0f, 0f), mover.position);
        Assert.Equal(90f, mover.eulerAngles.y, 3);
        Assert.Equal(Vector3.one * 3f, mover.localScale);
        // Playing again goes on to Saida. At 0.5 s, frame 75, the light and smoke marks are
        // behind: the intensity is 0 and emission is off. The fade from alpha 1 to 0 is halfway,
        // so alpha is about 0.5.
        Press(s, "PlayBtn", 0.5f);
        Assert.Equal("Saida", Animator.currentAnimation().name);
        Assert.Equal(0f, light.intensity);
        Assert.False(smoke.enableEmission);
        Assert.InRange(Go("Fantasma").GetComponent<Renderer>().material.color.a, 0.45f, 0.55f);
    }

    [Fact] // J12: a mark left behind is entered again when the slider seeks back, from the pose taken at Start
    public void SeekingBackReentersAMark()
    {
        LessonScene s = SelectVirus(Effects);
        // 2.1 s plays all of Entrada, past every mark in it.
        Press(s, "PlayBtn", 2.1f);
        // Para moves after Start, but the seek must use the pose taken at Start, so x stays near
        // 1.5 rather than −1.5.
        Go("Para").transform.position = new Vector3(-6f, 0f, 0f);
        // One sixth of 3 s is 0.5 s, frame 15. The colour is halfway again (green 0.5), and Membro
        // is inactive again because frame 15 is before 30.
        Drag(1f / 6f);
        s.Run(2);
        Assert.InRange(Go("Cor").GetComponent<Renderer>().material.color.g, 0.45f, 0.55f);
        Assert.InRange(Go("Movel").transform.position.x, 1.4f, 1.6f);
        Assert.False(Go("Membro").activeSelf);
    }
}
