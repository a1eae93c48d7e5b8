/*
 * Tests of the licence gate that AutoLoadFirstScene shows in the first scene. The static
 * constructor starts one LicenseServer for the whole class and routes HTTP through it with
 * http_proxy, and the server writes every request it gets into the shared serverLog.
 * StartSceneZero gives each test a fresh host, its own PlayerPrefs file and a hook that can fill
 * or copy that file before the gate runs a frame. The tests then read the drawn GUI box, the
 * stored keys and the loaded level.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using UnityEngine;
using Xunit;

public class GateTests
{
    /// <summary>
    /// This writer is shared by every test in the class. The key test looks for its request
    /// anywhere in the text.
    /// </summary>
    static readonly StringWriter serverLog = new StringWriter();

    static GateTests()
    {
        // The code's service address stays as written: the licence-server stand-in is reached as the proxy.
        IPEndPoint end = (IPEndPoint)LicenseServer.Start(0, TextWriter.Synchronized(serverLog)).LocalEndpoint;
        // Setting http_proxy sends the code's HTTP requests to the local server without changing
        // the address the code asks for.
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + end.Port);
    }

    static void StartSceneZero(Action<string> storedPrefs = null)
    {
        UnityHost.Reset();
        UnityHost.LevelNames = new[] { "AutoLoad", "Main" };
        // A GUID in the file name gives every start its own prefs, so keys stored by one test
        // can't reach another.
        UnityHost.PlayerPrefsFile = Path.Combine(Path.GetTempPath(), "gate-" + Guid.NewGuid() + ".txt");
        // The hook runs after the prefs path is set and before the gate object exists, so whatever
        // it stores is there at the first frame.
        if (storedPrefs != null) storedPrefs(UnityHost.PlayerPrefsFile);
        GameObject menu = new GameObject("LoadingMenu");
        new GameObject("LoadingSprite").transform.parent = menu.transform;
        GameObject.Find("LoadingSprite").AddComponent<UISprite>();
        new GameObject("AutoLoad").AddComponent<AutoLoadFirstScene>();
        UnityHost.Frame();
    }

    static string Box()
    {
        // This returns the first drawn GUI entry that is a box, or null if no box was drawn.
        return UnityHost.GuiDrawn.Find(d => d.StartsWith("Box: "));
    }

    // J1a: a typed key goes to the licence server, which refuses; nothing is stored, no level loads.
    [Fact]
    public void TypedKeyIsSentAndRefused()
    {
        StartSceneZero();
        Assert.StartsWith("Box: Por favor informe a chave do produto", Box());
        Assert.Contains("TextField: ", UnityHost.GuiDrawn);
        UnityHost.TypeText("AAAA-BBBB-CCCC");
        UnityHost.Frame();
        UnityHost.PressButton("OK");
        // The server reply comes in over later frames, so the test polls for up to 500 frames with
        // 10 ms sleeps, about 5 s, until the failure text appears.
        for (int i = 0; i < 500 && !Box().Contains("falhou"); i++) { UnityHost.Frame(); Thread.Sleep(10); }

        Assert.StartsWith("Box: Autenticação falhou. \n A chave do produto não foi validada.", Box());
        string request = serverLog.ToString();
        Assert.Contains("GET http://authserver.example/licenseserver?action=check&key=", request);
        Assert.Contains("&dev=", request);
        Assert.Contains("&appv=", request);
        Assert.Contains("&appn=", request);
        // The space after F marks the end of the request target in the logged request line, so
        // over must be the last parameter.
        Assert.Contains("&over=F ", request);
        Assert.False(PlayerPrefs.HasKey("ProductKey") || PlayerPrefs.HasKey("ActivationCode"));
        Assert.Equal(0, UnityHost.LoadedLevel);
        Assert.Empty(UnityHost.LoggedExceptions);
    }

    // J1b: stored keys that do not match this device are refused and deleted.
    [Fact]
    public void StoredKeysOfAnotherDeviceAreDeleted()
    {
        StartSceneZero(file => { PlayerPrefs.SetString("ProductKey", "AAAA-BBBB-CCCC"); PlayerPrefs.SetString("ActivationCode", "another device"); });

        Assert.Contains("mudanças\n no hardware", Box());
        Assert.False(PlayerPrefs.HasKey("ProductKey") || PlayerPrefs.HasKey("ActivationCode"));
        // Without a text field, this start does not ask for a key.
        Assert.DoesNotContain("TextField: ", UnityHost.GuiDrawn);
        Assert.Equal(0, UnityHost.LoadedLevel);
    }

    // J1c: the last failure is told once, then the next start asks for the key again.
    [Fact]
    public void LastFailureIsToldOnceThenTheKeyIsAskedAgain()
    {
        string prefs = null;
        StartSceneZero(file => { prefs = file; PlayerPrefs.SetString("UsrPrefMsg", "-ac-"); });
        Assert.StartsWith("Box: A última autenticação falhou", Box());
        // The message key is removed once the message has been shown, which is why it is told only
        // once.
        Assert.False(PlayerPrefs.HasKey("UsrPrefMsg"));

        // The second start copies the first run's prefs file, so it begins from the state that
        // first run left behind.
        StartSceneZero(file => File.Copy(prefs, file));
        Assert.StartsWith("Box: Por favor informe a chave do produto", Box());
    }
}
