using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuTests
{
    static GameObject panel;

    // Level 1 as the gate would load it: the menu buttons, the "Panel" with its loading screen, the SceneManager.
    static GameObject Button(string name)
    {
        GameObject button = new GameObject(name);
        button.transform.parent = panel.transform;
        button.AddComponent<ButtonCallSceneManager>();
        return button;
    }

    static void StartMenu(string levelName)
    {
        UnityHost.Reset();
        UnityHost.LevelNames = new[] { "AutoLoad", "Main", "CorpoHumano", "SistemaDigestorio", "TimelineHistoriaAntiga" };
        UnityHost.LoadedLevelName = levelName;
        GameObject menu = new GameObject("LoadingMenu");
        new GameObject("LoadingSprite").transform.parent = menu.transform;
        GameObject.Find("LoadingSprite").AddComponent<UISprite>();
        panel = new GameObject("Panel");
        new GameObject("LoadingBar").transform.parent = panel.transform;
        new GameObject("SceneManager").AddComponent<SceneManager>();
        UnityHost.Frame();
    }

    // J2: a button loads the scene its name maps to; the menu panel first shows only its loading children.
    [Fact]
    public void ButtonLoadsItsScene()
    {
        StartMenu("Main");
        GameObject button = Button("DigestorioBtn");
        UnityHost.Frame();
        Assert.Equal("LoadingImage", GameObject.Find("LoadingSprite").GetComponent<UISprite>().spriteName);

        button.SendMessage("OnClick");
        Assert.False(button.activeSelf);
        Assert.True(GameObject.Find("LoadingBar").activeSelf);
        UnityHost.Frame();
        Assert.Equal("SistemaDigestorio", UnityHost.LoadedLevelName);
        Assert.Equal(3, UnityHost.LoadedLevel);
        Assert.Empty(UnityHost.LoggedExceptions);
    }

    // J2: the names map to their scenes; outside the menu scenes the panel is left alone; the app buttons quit and open the store.
    [Fact]
    public void ButtonNamesMapToScenesAndActions()
    {
        StartMenu("CorpoHumanoSimples");
        GameObject[] buttons = { Button("AntigaBtn"), Button("UnknownBtn"), Button("CloseAppBtn"), Button("LinkToStoreBtn") };
        UnityHost.Frame();
        SceneManager manager = GameObject.Find("SceneManager").GetComponent<SceneManager>();

        manager.ButtonClicked("AntigaBtn");
        Assert.True(buttons[0].activeSelf);
        manager.ButtonClicked("UnknownBtn");
        buttons[2].SendMessage("OnClick");
        buttons[3].SendMessage("OnClick");
        Assert.True(UnityHost.QuitRequested);
        Assert.Single(UnityHost.OpenedUrls);
        UnityHost.Frame();
        Assert.Equal("TimelineHistoriaAntiga", UnityHost.LoadedLevelName);
        Assert.Empty(UnityHost.LoggedExceptions);
    }
}
