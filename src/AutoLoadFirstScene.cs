/*
 * Gates entry to the first scene behind a device activation check, then reports usage and looks
 * for a newer release. Start either loads at once when checking is off, or validates the stored
 * activation code against an MD5 of the device id and app identity, or else sets flags and
 * messages that OnGUI turns into a product-key prompt or an error box. AskForAuthentication sends
 * encrypted fields to the license service and either stores a new activation, raises the override
 * prompt or sets an error message. After a valid stored activation, InformUse reports the launch
 * and chains into CheckForUpdate, whose outcome OnGUI shows until the object destroys itself. The
 * text in msg and the boolean flags are the state shared between the coroutines and OnGUI, which
 * reads them every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class AutoLoadFirstScene : MonoBehaviour
{
    /// <summary>
    /// Not assigned in this class, so it keeps its default of 0; CheckForUpdate compares it with
    /// the server's minor digit.
    /// </summary>
    private int appMinorVersion;
    /// <summary>
    /// When true, OnGUI draws the product-key prompt; Start sets it only when no activation is
    /// stored and no pending failure notice exists.
    /// </summary>
    private bool askForProductKey;
    /// <summary>
    /// When false, Start skips every check and loads scene 1 directly.
    /// </summary>
    private bool checkSecurity = true;
    /// <summary>
    /// Set when the service answers ::ERROR::2::; OnGUI then asks whether to take over the
    /// activation.
    /// </summary>
    private bool needsToOverride;
    /// <summary>
    /// Device id and key of the request that got ::ERROR::2::, kept so the OK button can resend
    /// them with over=T.
    /// </summary>
    private string overrideID;
    private string overrideProductKey;
    /// <summary>
    /// Same major version on the server but a higher minor digit.
    /// </summary>
    private bool letUserKnowOfUpdate;
    /// <summary>
    /// Higher major version on the server.
    /// </summary>
    private bool letUserKnowOfNewVersion;
    /// <summary>
    /// Single digits parsed from the service's "V:" reply; also stored as "macro.micro" when the
    /// user asks not to be told again.
    /// </summary>
    private int serverMacro;
    private int serverMicro;
    /// <summary>
    /// Both name and major version go into the activation hash and the requests, so changing either
    /// invalidates every stored ActivationCode.
    /// </summary>
    private string appName = "LaboratorioDeReacoes";
    private int appMajorVersion = 1;
    /// <summary>
    /// Each request appends action=... and its own parameters to this base address.
    /// </summary>
    private string serviceURL = "http://authserver.example/licenseserver?";
    /// <summary>
    /// Text OnGUI shows; when no flag is set, an empty value means no box is drawn.
    /// </summary>
    private string msg = string.Empty;
    /// <summary>
    /// Bound to the key text field, so it holds what the user has typed so far.
    /// </summary>
    private string currentProductKey = string.Empty;

    #region GUI / OnGUI

    private void Start()
    {

        // Checking disabled: go straight to the first level without touching PlayerPrefs.
        if (!this.checkSecurity)
        {
            this.LoadFirstLevel();
            return;
        }
        // Hides the loading sprite while checking so it does not sit behind the message box;
        // LoadFirstLevel shows it again.
        UISprite[] sprites = GameObject.Find("LoadingMenu").GetComponentsInChildren<UISprite>(true);
        foreach (UISprite spritinho in sprites)
        {

            if (spritinho.name == "LoadingSprite")
            {
                spritinho.gameObject.SetActive(false);
            }
        }
        if (SelectableObjectsDisplayNames.GetLanguage() == Language.Portuguese)
        {
            msg = "Iniciando...";
        }else{
            msg = "Starting up...";
        }


        List<string> ids = GetUniqueDeviceIds();

        // Guarantees at least one id to compare against the stored code.
        if (ids.Count == 0)
        {
            ids = new List<string>();
            ids.Add(SystemInfo.deviceUniqueIdentifier.ToString());
        }

        // Both entries are needed; a lone ProductKey or ActivationCode falls to the else branch
        // and is wiped.
        if (PlayerPrefs.HasKey("ProductKey") && PlayerPrefs.HasKey("ActivationCode"))
        {
            foreach (string key in ids)
            {
                // The code is the uppercase hex MD5 of id, appName, major version and "activated"
                // joined by "<p>", e.g. id "abc" hashes
                // "abc<p>LaboratorioDeReacoes<p>1<p>activated"; the first matching id wins.
                if (GetMD5String(key+"<p>"+appName+"<p>"+appMajorVersion+"<p>"+"activated") == PlayerPrefs.GetString("ActivationCode"))
                {

                    // Started before the load: InformUse calls DontDestroyOnLoad before its first
                    // yield, so it keeps running in scene 1.
                    StartCoroutine(this.InformUse(PlayerPrefs.GetString("ProductKey"), key));

                    LoadFirstLevel();
                    return;
                }
            }

            // No id matched the stored code: explain the failure and drop the stored pair so the
            // next launch asks for a key again.
            if (SelectableObjectsDisplayNames.GetLanguage() == Language.Portuguese)
            {
                msg = "Autenticação falhou.\n Isso pode ocorrer devido a grandes mudanças\n no hardware da sua máquina, ou algum check de segurança não passou.\n"+
                    "Por favor entre em contato através do email\n contato@publisher.example para resolvermos o seu problema.\n"+
                    "Se quiser autenticar novamente, reinicie o programa.\n Ele pedirá novamente a chave enviada para você na compra.";
            }else{
                msg = "Authentication failed.\n This could happen due to hardware changes\n on your device, or a security check did not pass.\n" +
                    "Please contact us at the email\n contato@publisher.example and we can solve your problem.\n" +
                    "If you wish to authenticate again, restart the program.\n You will be asked the product key sent to you upon purchase.";
            }
            PlayerPrefs.DeleteKey("ProductKey");
            PlayerPrefs.DeleteKey("ActivationCode");
        }
        else
        {
            // Clears any half-stored pair so later launches start from a clean state.
            PlayerPrefs.DeleteKey("ProductKey");
            PlayerPrefs.DeleteKey("ActivationCode");
            PlayerPrefs.Save();
            // UsrPrefMsg is left by InformUse when the service rejected a reported use; without it
            // the user is asked for a key, with it the notice is shown once and the flag removed
            // so the following launch prompts.
            if (!PlayerPrefs.HasKey("UsrPrefMsg"))
            {
                this.askForProductKey = true;
            }
            else
            {
                if (SelectableObjectsDisplayNames.GetLanguage() == Language.Portuguese)
                {
                    msg = "A última autenticação falhou, \n"+
                        "possivelmente porque a chave de produto foi usada para autenticar outro dispositivo.\n" +
                        "Execute o programa novamente para refazer a autenticação.\n"+
                        " Se escolher reativar com a mesma chave, a autenticação do\n"+
                        "outro dispositivo deixará de ser válida.";

                }else{
                     msg = "The last authentication failed, \n"+
                        "possibly because the product key was used to authenticate a different device.\n" +
                        "Execute the program again to re-authenticate.\n" +
                        " If you choose to use the same key, the authentication for\n" +
                        "the other device will no longer be valid.";
                }
                PlayerPrefs.DeleteKey("UsrPrefMsg");
            }

            PlayerPrefs.Save();
        }


    }

    /// <summary>
    /// Shows the loading sprite with the image for the current language, then loads the level at
    /// build index 1; this object goes with the old scene unless InformUse has marked it
    /// DontDestroyOnLoad.
    /// </summary>
    private void LoadFirstLevel()
    {
        UISprite[] sprites = GameObject.Find("LoadingMenu").GetComponentsInChildren<UISprite>(true);
        foreach(UISprite sprite in sprites){

            if(sprite.name == "LoadingSprite"){
                sprite.gameObject.SetActive(true);

                if(SelectableObjectsDisplayNames.GetLanguage() == Language.Portuguese){
                    sprite.spriteName = "LoadingImage";
                }else{
                    sprite.spriteName = "LoadingImage_en";
                }
            }
        }

        Application.LoadLevel(1);
    }

    /// <summary>
    /// Sends product key, device id, version text and app name, each AES-encrypted, Base64-encoded
    /// and URL-escaped; over=T asks the service to move an existing activation to this device.
    /// </summary>
    private IEnumerator AskForAuthentication(string id, string productKey, bool over)
    {
        // Must match the key the service decrypts with; InformUse uses the same literal.
        string key = "YOUR_SHARED_KEY";
        
        string url = serviceURL+"action=check&";

        url = url + "key="+WWW.EscapeURL(this.Encrypt(productKey, key))+"&";
        url = url + "dev="+WWW.EscapeURL(this.Encrypt(id, key))+"&";

        string appV = "AppVersion:"+appMajorVersion;
        url = url + "appv=" + WWW.EscapeURL(this.Encrypt(appV, key))+"&";

        url = url + "appn=" + WWW.EscapeURL(this.Encrypt(appName, key))+"&";

        if (over)
        {
            url += "over=T";
        }
        else
        {
            url += "over=F";
        }

        WWW page = new WWW(url);

        // Resumes once the request has finished; page.text then holds the service's reply.
        yield return page;

        // Replies are tested in this order: ::ERROR::1:: is an unknown key, ::ERROR::2:: a key
        // bound to another device, ::ERROR::3:: too many devices, then any other ::ERROR::, an
        // empty reply, and finally the encrypted success reply.
        if(page.text.Trim().Contains("::ERROR::1::")){
            if (SelectableObjectsDisplayNames.GetLanguage() == Language.Portuguese)
            {
                msg = "Autenticação falhou. \n A chave do produto não foi validada.\n Por favor certifique-se que a chave foi digitada corretamente.\n"+
                        "Copie ela exatamente como foi enviada para você (hífens inclusos).\n"+
                        " Para tentar fazer a autenticação novamente, basta executar o programa de novo.\n";
            }else{
                 msg = "Authentication failed. \n Product key could not be validated.\n Please ensure that it was correctly informed.\n" +
                        "It needs to be an exact copy of what was sent to you (hifens included).\n" +
                        " To retry the authentication, simply re-execute the program.\n";
            
            }
        }else if(page.text.Trim().Contains("::ERROR::2::")){
            // OnGUI sees this flag on its next frame and shows the override question.
            needsToOverride = true;
            overrideID = id;
            overrideProductKey = productKey;
        }else if(page.text.Trim().Contains("::ERROR::3::")){
            if (SelectableObjectsDisplayNames.GetLanguage() == Language.Portuguese)
            {
                msg = "Autenticação falhou. \n A chave do produto foi ativada em muitos dispositivos.\n" +
                        "Por favor entre em contato pelo email\n contato@publisher.example\n para que possamos resolver.\n";
            }else{
                 msg = "Authentication failed. \n Product key has been activated in too many devices.\n" +
                        "please contact us at\n contato@publisher.example\n to solve this issue.\n";
            
            }
        }
        else if (page.text.Trim().Contains("::ERROR::"))
        {
            if (SelectableObjectsDisplayNames.GetLanguage() == Language.Portuguese)
            {
                // Only the Portuguese path replaces msg with the raw reply; in English the earlier
                // text stays.
                msg = page.text.Trim();
            }
        }else if(page.text.Trim() == string.Empty){
            if (SelectableObjectsDisplayNames.GetLanguage() == Language.Portuguese)
            {
                msg = "Autenticação falhou. \n Resposta do servidor não antecipada.\n";
            }else{
                msg = "Authentication failed.\n Unexpected response from server.\n";
            }
        }else if(this.Decrypt(page.text.Trim(), key).Contains("Authorized") && this.Decrypt(page.text.Trim(), key).Contains(id)){
            PlayerPrefs.SetString("ProductKey", productKey);
            // Stores the same hash that Start recomputes on later launches, so the next launch
            // goes through the stored-activation path.
            PlayerPrefs.SetString("ActivationCode", GetMD5String(id+"<p>"+appName+"<p>"+appMajorVersion+"<p>"+"activated"));
            PlayerPrefs.Save();
            LoadFirstLevel();
        }else{
            if (SelectableObjectsDisplayNames.GetLanguage() == Language.Portuguese)
            {
                msg = "Autenticação falhou. \n Certifique-se que sua internet está funcionando\n e a chave foi digitada corretamente. \n"+
                        "Se o problema persistir, por favor entre em contato pelo email\n contato@publisher.example\n para que possamos resolver.\n"+
                        "Para tentar fazer a autenticação novamente, basta executar o programa de novo.\n";
            }
            else
            {
                msg = "Authentication failed.\n Make sure your internet is working\n and the product key is correct. \n" +
                        "If the problem continues, please contact us at\n contato@publisher.example\n to solve this issue.\n" +
                        "To retry the authentication, simply re-execute the program.\n";

            }
        }
       
    }

    /// <summary>
    /// Reports a launch of an activated device; the count sent is this launch plus any earlier
    /// launches whose report never got an OK.
    /// </summary>
    private IEnumerator InformUse(string productKey, string deviceID)
    {
        msg = string.Empty;
        // Keeps this object, its coroutines and its OnGUI alive after LoadFirstLevel switches
        // scenes, so update prompts can appear in scene 1.
        DontDestroyOnLoad(this.gameObject);
        string key = "YOUR_SHARED_KEY";

        // E.g. with UnrpUs at 2 the request carries uses=3.
        int uses = 1;

        if(PlayerPrefs.HasKey("UnrpUs")){

            uses += PlayerPrefs.GetInt("UnrpUs");

        }

        string url = serviceURL + "action=repUse&";

        url = url + "key=" + WWW.EscapeURL(this.Encrypt(productKey, key)) + "&";
        url = url + "dev=" + WWW.EscapeURL(this.Encrypt(deviceID, key)) + "&";
        url = url + "uses="+uses;
        
        WWW page = new WWW(url);

        yield return page;

        // An error reply revokes the local activation and leaves UsrPrefMsg, so the next Start
        // shows the "used on another device" notice instead of loading; ::ERROR:: is tested before
        // OK.
        if (page.text.Trim().Contains("::ERROR::"))
        {
            PlayerPrefs.DeleteKey("ProductKey");
            PlayerPrefs.DeleteKey("ActivationCode");
            PlayerPrefs.SetString("UsrPrefMsg","-ac-");
            PlayerPrefs.Save();
        }else if (page.text.Trim().Contains("OK"))
        {
            // Reported successfully, so the backlog of unreported launches goes back to zero.
            PlayerPrefs.SetInt("UnrpUs", 0);
            PlayerPrefs.Save();

        }else{

            // No recognised answer, e.g. no network: count this launch as unreported so the next
            // report includes it, e.g. 2 becomes 3.
            if (PlayerPrefs.HasKey("UnrpUs"))
            {

                PlayerPrefs.SetInt("UnrpUs", PlayerPrefs.GetInt("UnrpUs")+1);
            }else{
                PlayerPrefs.SetInt("UnrpUs",1);
            }
            
            PlayerPrefs.Save();

        }
        // The update check runs whatever the report's outcome.
        StartCoroutine(CheckForUpdate());
    }

    /// <summary>
    /// Expects a reply like "V:1.3": after removing "V:", character 0 is the major and character 2
    /// the minor digit, so "V:1.12" yields minor 1; a reply without "V:" destroys the object.
    /// </summary>
    private IEnumerator CheckForUpdate()
    {
        msg = string.Empty;
        string url = serviceURL + "action=latest&";

        url = url +"appName="+appName;

        
        WWW page = new WWW(url);

        yield return page;

        if (page.text.Trim().Contains("V:"))
        {
            serverMacro = int.Parse(page.text.Trim().Replace("V:",string.Empty).Substring(0,1));
            serverMicro = int.Parse(page.text.Trim().Replace("V:",string.Empty).Substring(2,1));
            

            // The user already dismissed exactly this server version, so stay silent.
            if (PlayerPrefs.HasKey("DntChkUp") && PlayerPrefs.GetString("DntChkUp").Equals(serverMacro+"."+serverMicro))
            {
                Destroy(this.gameObject);

            }else if(serverMicro > appMinorVersion && serverMacro == appMajorVersion){
                letUserKnowOfUpdate = true;

            }else if(serverMacro > appMajorVersion){
                letUserKnowOfNewVersion = true;
            }else{
                // Nothing to announce: destroying the kept-alive object ends its OnGUI.
                Destroy(this.gameObject);
            }
            
        }else{
            Destroy(this.gameObject);
        }
        
    }


    /// <summary>
    /// Runs several times per frame; the branches are exclusive and checked in priority order: key
    /// prompt, override question, update notice, new-version notice, then any plain message.
    /// </summary>
    private void OnGUI()
    {
        if (this.askForProductKey)
        {
            if (SelectableObjectsDisplayNames.GetLanguage() == Language.Portuguese)
            {
                msg = "Por favor informe a chave do produto para que a autenticação seja feita.";
            }else{
                msg = "Please inform the product key so that the authentication can be made.";
            }
            
            // Rectangles are placed by offsetting from the screen centre, e.g. a 600-wide box
            // starts 300 left of it.
            GUI.Box(new Rect((float)(Screen.width / 2 - 300), (float)(Screen.height / 2 - 100), 600.0f, 60.0f), this.msg);
            this.currentProductKey = GUI.TextField(new Rect((float)(Screen.width / 2 - 250), (float)(Screen.height / 2), 400.0f, 30.0f), this.currentProductKey);
            // GUI.Button is true only on the frame of the click; clearing the flag first stops the
            // prompt from being drawn again while the request runs.
            if (GUI.Button(new Rect((float)(Screen.width / 2 + 200), (float)(Screen.height / 2), 50.0f, 30.0f), "OK"))
            {
                this.askForProductKey = false;

                if (SelectableObjectsDisplayNames.GetLanguage() == Language.Portuguese)
                {
                    msg = "Autenticando, favor aguardar um momento.";
                }else{
                    msg = "Authenticating, please wait a few moments.";
                }
                
                List<string> ids = GetUniqueDeviceIds();
                if (ids.Count == 0)
                {
                    ids = new List<string>();
                    ids.Add(SystemInfo.deviceUniqueIdentifier.ToString());
                }

                // Only the first id is sent, and over is false for this first attempt.
                StartCoroutine(this.AskForAuthentication(ids[0], this.currentProductKey, false));
            }

        }else if(this.needsToOverride){
            if (SelectableObjectsDisplayNames.GetLanguage() == Language.Portuguese)
            {
                msg = "Essa chave já foi usada antes, \n deseja sobreescrever a ativação para esse dispositivo?\n"+
                        "Se sobreescrever, a instalação do outro dispositivo\n não será mais válida.";
            }
            else
            {
                msg = "This key has been used before, \n do you wish to override the activation for this device?\n" +
                        "If you override, the instalation on the other device\n will no longer be valid.";
            }
            
            GUI.Box(new Rect((float)(Screen.width / 2 - 300), (float)(Screen.height / 2 - 140), 600.0f, 120.0f), this.msg);
            
            if (GUI.Button(new Rect((float)(Screen.width / 2 - 100), (float)(Screen.height / 2), 50.0f, 30.0f), "OK"))
            {
                this.needsToOverride = false;
                if (SelectableObjectsDisplayNames.GetLanguage() == Language.Portuguese)
                {
                    msg = "Sobreescrevendo, favor aguardar um momento.";
                }
                else
                {
                    msg = "Overriding, please wait a few moments.";
                }

                // Resends the remembered request with over=T so the service moves the activation
                // here.
                StartCoroutine(this.AskForAuthentication(this.overrideID, this.overrideProductKey, true));
            }

            if (GUI.Button(new Rect((float)(Screen.width / 2 + 50), (float)(Screen.height / 2), 50.0f, 30.0f), "Cancel"))
            {
                this.needsToOverride = false;
                if (SelectableObjectsDisplayNames.GetLanguage() == Language.Portuguese)
                {
                    msg = "Sobreescrita cancelada, para tentar novamente reinicie o aplicativo.";
                }else{
                    msg = "Override cancelled, to try again please restart the program.";
                }
                // Application.Quit has no effect in the editor, where the cancel message stays on
                // screen.
                Application.Quit();
            }
        }else if(this.letUserKnowOfUpdate){
            if (SelectableObjectsDisplayNames.GetLanguage() == Language.Portuguese)
            {
                msg = "Uma atualização gratúita desse aplicativo\n está disponível no site da DradeVo!";
                GUI.Box(new Rect((float)(Screen.width / 2 - 300), (float)(Screen.height / 2 - 140), 600.0f, 120.0f), this.msg);
                
                

                if (GUI.Button(new Rect((float)(Screen.width / 2 - 100), (float)(Screen.height / 2), 50.0f, 30.0f), "OK"))
                {
                    Destroy(this.gameObject);
                }

                // Remembers this server version as "macro.micro" so CheckForUpdate stays silent
                // until a different version is published.
                if (GUI.Button(new Rect((float)(Screen.width / 2 + 50), (float)(Screen.height / 2), 150.0f, 30.0f), "Ok, pare de checar."))
                {
                    PlayerPrefs.SetString("DntChkUp", serverMacro+"."+serverMicro);
                    PlayerPrefs.Save();
                    Destroy(this.gameObject);
                }

            }
            else
            {
                msg = "A free update for this app is\n available at DradeVo website!";
                GUI.Box(new Rect((float)(Screen.width / 2 - 300), (float)(Screen.height / 2 - 140), 600.0f, 120.0f), this.msg);


                if (GUI.Button(new Rect((float)(Screen.width / 2 - 100), (float)(Screen.height / 2), 50.0f, 30.0f), "OK"))
                {
                    Destroy(this.gameObject);
                }

                if (GUI.Button(new Rect((float)(Screen.width / 2 + 50), (float)(Screen.height / 2), 150.0f, 30.0f), "Ok, don't check again."))
                {
                    PlayerPrefs.SetString("DntChkUp", serverMacro + "." + serverMicro);
                    PlayerPrefs.Save();
                    Destroy(this.gameObject);
                }
            }

        }else if(this.letUserKnowOfNewVersion){
            if (SelectableObjectsDisplayNames.GetLanguage() == Language.Portuguese)
            {
                // Same two buttons as the update notice; "stop checking" stores the server version
                // the same way.
                msg = "Uma nova versão desse aplicativo\n está disponível na loja da DradeVo!";
                GUI.Box(new Rect((float)(Screen.width / 2 - 300), (float)(Screen.height / 2 - 140), 600.0f, 120.0f), this.msg);


                if (GUI.Button(new Rect((float)(Screen.width / 2 - 100), (float)(Screen.height / 2), 50.0f, 30.0f), "OK"))
                {
                    Destroy(this.gameObject);
                }

                if (GUI.Button(new Rect((float)(Screen.width / 2 + 50), (float)(Screen.height / 2), 150.0f, 30.0f), "Ok, pare de checar."))
                {
                    PlayerPrefs.SetString("DntChkUp", serverMacro + "." + serverMicro);
                    PlayerPrefs.Save();
                    Destroy(this.gameObject);
                }

            }
            else
            {
                msg = "A newer version of this app is\n available at DradeVo web store!";
                GUI.Box(new Rect((float)(Screen.width / 2 - 300), (float)(Screen.height / 2 - 140), 600.0f, 120.0f), this.msg);


                if (GUI.Button(new Rect((float)(Screen.width / 2 - 100), (float)(Screen.height / 2), 50.0f, 30.0f), "OK"))
                {
                    Destroy(this.gameObject);
                }

                if (GUI.Button(new Rect((float)(Screen.width / 2 + 50), (float)(Screen.height / 2), 150.0f, 30.0f), "Ok, don't check again."))
                {
                    PlayerPrefs.SetString("DntChkUp", serverMacro + "." + serverMicro);
                    PlayerPrefs.Save();
                    Destroy(this.gameObject);
                }
            }

        }
        else if (this.msg != string.Empty)
        {
            // Status or error text set elsewhere, drawn in a taller box because failure messages
            // span several lines.
            GUI.Box(new Rect((float)(Screen.width / 2 - 300), (float)(Screen.height / 2 - 100), 600.0f, 200.0f), this.msg);
            
        }
    }

    #endregion

    #region Encryption Methods

    /// <summary>
    /// Returns a one-element list with Unity's device identifier, so callers' empty-list fallbacks
    /// never trigger with this body.
    /// </summary>
    public List<string> GetUniqueDeviceIds()
    {
        List<string> ids = new List<string>();
        ids.Add(SystemInfo.deviceUniqueIdentifier.ToString());
        return ids;
    }

    /// <summary>
    /// The secret's UTF-8 bytes are cut or zero-padded to 16, e.g. 20 bytes keep the first 16 and
    /// 10 bytes gain 6 zeros; the service must derive the same 16 bytes for both key and IV to read
    /// the requests.
    /// </summary>
    private RijndaelManaged GetRijndaelManaged(String secretKey)
    {
        var keyBytes = new byte[16];
        var secretKeyBytes = Encoding.UTF8.GetBytes(secretKey);
        Array.Copy(secretKeyBytes, keyBytes, Math.Min(keyBytes.Length, secretKeyBytes.Length));
        return new RijndaelManaged
        {
            Mode = CipherMode.CBC,
            Padding = PaddingMode.PKCS7,
            KeySize = 128,
            BlockSize = 128,
            Key = keyBytes,
            IV = keyBytes
        };
    }

    /// <summary>
    /// TransformFinalBlock encrypts the whole buffer in one call and appends PKCS7 padding, so the
    /// output is always a whole number of 16-byte blocks.
    /// </summary>
    private byte[] Encrypt(byte[] plainBytes, RijndaelManaged rijndaelManaged)
    {
        return rijndaelManaged.CreateEncryptor()
            .TransformFinalBlock(plainBytes, 0, plainBytes.Length);
    }

    /// <summary>
    /// Reverses Encrypt; wrong key or damaged data gives a CryptographicException on the padding
    /// check.
    /// </summary>
    private byte[] Decrypt(byte[] encryptedData, RijndaelManaged rijndaelManaged)
    {
        return rijndaelManaged.CreateDecryptor()
            .TransformFinalBlock(encryptedData, 0, encryptedData.Length);
    }

    /// <summary>
    /// Encrypts a string
    /// </summary>
    /// <param name="plainText">Text to be encrypted</param>
    /// <param name="key">Key to encrypt with</param>
    /// <returns>An encrypted string</returns>
    private string Encrypt(string plainText, string key)
    {
        // UTF-8 bytes in, Base64 text out, which callers then URL-escape for the query string.
        var plainBytes = Encoding.UTF8.GetBytes(plainText);
        return Convert.ToBase64String(Encrypt(plainBytes,
                                              GetRijndaelManaged(key)));
    }

    /// <summary>
    /// Decrypts a string
    /// </summary>
    /// <param name="encryptedText">Text to be decrypted</param>
    /// <param name="key">Key to decrypt with</param>
    /// <returns>A decrypted string</returns>
    private string Decrypt(string encryptedText, String key)
    {
        // Expects Base64 of the ciphertext, as the service's success reply is read in
        // AskForAuthentication.
        var encryptedBytes = Convert.FromBase64String(encryptedText);
        return Encoding.UTF8.GetString(Decrypt(encryptedBytes,
                                               GetRijndaelManaged(key)));
    }

    /// <summary>
    /// Returns the 16-byte MD5 digest of the UTF-8 bytes of the input.
    /// </summary>
    private static byte[] GetHash(string inputString)
    {
        // calculate MD5 hash from input
        HashAlgorithm md5 = MD5.Create();
        return md5.ComputeHash(Encoding.UTF8.GetBytes(inputString));
    }

    /// <summary>
    /// Writes two uppercase hex digits per byte, giving the 32-character form stored as
    /// ActivationCode.
    /// </summary>
    private static string GetMD5String(string inputString)
    {
        StringBuilder sb = new StringBuilder();
        foreach (byte b in GetHash(inputString))
            sb.Append(b.ToString("X2"));

        return sb.ToString();
    }
    #endregion
}
