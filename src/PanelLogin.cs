/*
 * Runs the login screen. Start restores a remembered session into the fields and wires the
 * buttons, and the connect button starts the PHPLogin coroutine. PHPLogin sends a signed
 * Account.login request, parses the JSON reply and branches on its info value. On SUCCESS it saves
 * the remember choice, copies the account data into the AccountManager singleton, then calls
 * ConnectToGameServer to open a Photon connection with custom authentication. The connect button
 * is disabled from the click until a failure branch or a Photon failure callback at the end
 * enables it again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;
using System.IO;
using SimpleJSON;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class PanelLogin : PanelBasic
{
    public GameObject UIInputFieldUsername;
    public GameObject UIInputFieldPassword;
    public GameObject UICheckboxSession;
    public GameObject UITextVersion;
    public GameObject UIButtonConnection;
    public GameObject UIButtonForgotPassword;
    public GameObject UIButtonWebsite;
    public GameObject UIButtonRegister;
    public GameObject UIButtonClose;

    /// <summary>
    /// Status text for the installer download, rebuilt on every frame of the download loop and
    /// passed to the progress bar.
    /// </summary>
    string progress = string.Empty;

	void Awake(){
		 		
	}
    void Start()
	{		
        UIInputFieldUsername.GetComponent<InputField>().placeholder.GetComponent<Text>().text = "Nom d'utilisateur";
        UIInputFieldPassword.GetComponent<InputField>().placeholder.GetComponent<Text>().text = "Mot de passe";
		
		// Raises the profiler's per-frame sample limit, and prints it so the value in effect shows
		// in the log.
		Profiler.maxNumberOfSamplesPerFrame = 8000000;
		print ("Profiler.maxNumberOfSamplesPerFrame   " + Profiler.maxNumberOfSamplesPerFrame);

        // Drops any live Photon connection, so a later ConnectToGameServer starts from a
        // disconnected state.
        if (PhotonNetwork.connectionState == ConnectionState.Connected)
        {
            PhotonNetwork.Disconnect();
        }

        // Any exception from Load is swallowed, so a missing or unreadable session never blocks
        // the screen; the check below decides from whatever the singleton then holds.
        try
        {
            CookieSession.GetInstance().Load();
        }
        catch (System.Exception)
        {  }

        print("CookieSession: " + CookieSession.GetInstance().username);
        // Only a session with both a non-empty username and a non-empty password ticks the
        // checkbox and fills the fields. The empty strings saved after a login without the box
        // ticked land in the else branch.
        if (CookieSession.GetInstance().username != null && CookieSession.GetInstance().password != null && CookieSession.GetInstance().username.Length > 0 && CookieSession.GetInstance().password.Length > 0)
        {
            UICheckboxSession.GetComponent<Toggle>().isOn = true;
            UIInputFieldUsername.GetComponent<InputField>().text = CookieSession.GetInstance().username;
            UIInputFieldPassword.GetComponent<InputField>().text = CookieSession.GetInstance().password;
            print("CookieSessionISON: " + CookieSession.GetInstance().username);
        }
        else
        {
            UICheckboxSession.GetComponent<Toggle>().isOn = false;
        }

        UITextVersion.GetComponent<Text>().text = "v" + Config.GetVersion();

        var buttonConnection = UIButtonConnection.transform;
        buttonConnection.GetComponent<Button>().interactable = true;
        // Disabling the button first stops repeated clicks from starting parallel login
        // coroutines. The coroutine is started by its name as a string, so it must match the
        // PHPLogin method name exactly.
        buttonConnection.GetComponent<Button>().onClick.AddListener(() =>
        {      

            buttonConnection.GetComponent<Button>().interactable = false;
            PhotonNetwork.playerName = UIInputFieldUsername.GetComponent<InputField>().text;
            StartCoroutine("PHPLogin");
        });
        var buttonConnectionForgotPassword = UIButtonForgotPassword.transform;
        buttonConnectionForgotPassword.GetComponent<Button>().onClick.AddListener(() =>
        {
            PanelForgotPassword.GetInstance().ToggleMe();
        });

        // The register, close and website buttons are optional in the scene, and each listener is
        // added only when its object is assigned; the check on the website button uses
        // UnityEngine.Object's implicit bool conversion.
        if (UIButtonRegister != null)
        {
            UIButtonRegister.GetComponent<Button>().onClick.AddListener(() =>
            {
                PanelRegister.GetInstance().ToggleMe();
            });
        }
        if (UIButtonClose != null)
        {
            UIButtonClose.GetComponent<Button>().onClick.AddListener(() =>
            {
                Application.Quit();
            });
        }

        if (UIButtonWebsite)
        {
            UIButtonWebsite.GetComponent<Button>().onClick.AddListener(() =>
            {
                Application.OpenURL("http://www.game-site.example/");
            });
        }
    }

    /// <summary>
    /// Every branch either enables the connect button again, loads another scene or starts a Photon
    /// connection, except BAN, which only shows a message.
    /// </summary>
    IEnumerator PHPLogin()
    {
        // The alerts step through variants of one message as each stage of building the form
        // completes.
        PanelAlert.Alert("Identification en cours..");
        string tUsername = UIInputFieldUsername.GetComponent<InputField>().text;
        string tPassword = UIInputFieldPassword.GetComponent<InputField>().text;

        PanelAlert.Alert("Identification en cours");
        // The WWW below is built from a URL only, so the request is a GET and the whole form
        // travels in the hash query parameter.
        WWWSecureForm form = new WWWSecureForm("Account.login");
        PanelAlert.Alert("Identification en cours-");
        form.AddField("username", tUsername);
        PanelAlert.Alert("Identification en cours--");
        form.AddField("password", tPassword);
        PanelAlert.Alert("Identification en cours---");
        // Along with the credentials, the form carries the network interface string, the client
        // version (which the server can answer with ERROR_UPDATE_VERSION) and an OS label.
        form.AddField("mac_address", StartApplicationScript.GetStringNetworkInterfaces());
        PanelAlert.Alert("Identification en cours----");
        form.AddField("version", Config.GetVersion() + "");

        string tOS = "MAC";
        tOS = "ANDROID";
        form.AddField("os", tOS + "");

        PanelAlert.Alert("Identification en cours.");
        // Yielding the WWW suspends the coroutine until the request completes, whether it
        // succeeded or not.
        WWW postRequest = new WWW(Config.GetURL_PHP() + "?hash=" + form.GetHash());
        yield return postRequest;
        PanelAlert.Alert("Identification en cours...");

        print("postRequest.text length: " + (postRequest.text != null ? postRequest.text.Length : 0));

        // The reply is unwrapped by GetJSONStringFromHashString before parsing. If it is not valid
        // JSON, the indexing below throws and the outer catch shows the generic server message.
        JSONNode rootNode = JSON.Parse(WWWSecureForm.GetJSONStringFromHashString(postRequest.text));
        print("JSON received: " + (rootNode != null));
        try
        {
        // keyhash is read before any branch, so a reply whose keyhash is missing or not numeric
        // makes int.Parse throw, and it goes to the catch even when info names a known error.
        WWWSecureForm.keyHash = int.Parse(rootNode["keyhash"]);
        
        if (rootNode["info"] == "ERROR_UPDATE_VERSION")
        {
            string tMessageNewVersion = "Une nouvelle version est disponible, vous devez la télécharger sur le site www.game-site.example pour pouvoir jouer!";
            tMessageNewVersion = "Une nouvelle version est ou sera bientot disponible, vous devez mettre a jour l'application Blablatopia pour pouvoir jouer! Consultez le google Play!";
           PanelAlert.Alert(tMessageNewVersion);

            UIButtonConnection.GetComponent<Button>().interactable = true;
        }
        else if (rootNode["info"] == "NOTUSERNAME")
        {
            PanelAlert.Alert("Vous devez remplir tous les champs pour pouvoir vous connecter!");
            UIButtonConnection.GetComponent<Button>().interactable = true;
        }
        else if (rootNode["info"] == "BAN")
        {
            PanelAlert.Alert("Vous etes actuellement Banni, réessayez plus tard!");
        }
        else if (rootNode["info"] == "JAIL")
        {
            PanelAlert.Alert("Vous etes actuellement Banni en prison, réessayez plus tard!");
            // The sanction delay, sanction id and user id are stored on AccountManager before the
            // Jail scene is loaded.
            AccountManager.GetInstance().jail_delay_left = int.Parse(""+rootNode["sanction"]["delay_left"]);
            AccountManager.GetInstance().sanction_id = int.Parse(rootNode["sanction"]["id"]);
            AccountManager.GetInstance().user_id = int.Parse(rootNode["user"]["id"]);
            Application.LoadLevel("Jail");
        }
        else if (rootNode["info"] == "ERROR_ACCOUNT")
        {
            PanelAlert.Alert("Votre nom d'utilisateur ou votre de mot de passe est incorrect!");
            UIButtonConnection.GetComponent<Button>().interactable = true;
        }
        else if (rootNode["info"] == "SUCCESS")
        {
            // SESSION
            if (UICheckboxSession.GetComponent<Toggle>().isOn)
            {
                print("isON");
                CookieSession.GetInstance().username = tUsername;
                CookieSession.GetInstance().password = tPassword;
            }
            else
            {
                CookieSession.GetInstance().username = string.Empty;
                CookieSession.GetInstance().password = string.Empty;
            }
            // Save runs on both branches. When the box is unticked, blanks overwrite any stored
            // credentials, so the next Start shows an unticked, empty form.
            CookieSession.GetInstance().Save();

            AccountManager.GetInstance().user_id = int.Parse(rootNode["user"]["id"]);
            // With SimpleJSON a missing key compares equal to null, so an absent sign becomes an
            // empty string.
            if (rootNode["user"]["sign"] != null)
            {
                AccountManager.GetInstance().sign = rootNode["user"]["sign"];
            }
            else
            {
                AccountManager.GetInstance().sign = string.Empty;
            }
            AccountManager.GetInstance().gender = int.Parse(rootNode["user"]["gender"]);
            AccountManager.GetInstance().skin = rootNode["user"]["skin"];
            // An empty skin is replaced by a default skin string that starts with the gender just
            // parsed; for example, gender 1 gives a string beginning "1|".
            if (AccountManager.GetInstance().skin == string.Empty)
            {
                AccountManager.GetInstance().skin = AccountManager.GetInstance().gender + "|SkinCharacter_CandyRabbit|1_0_0.6117647_0.7411765_False+2_0_0.5450981_0.6431373_False+5_0.1098039_0.6156863_1_False+4_0_0.3960784_0.8823529_False+6_0.9098039_0.9294118_1_False+3_0.09411765_0.4392157_1_False";
            }
            AccountManager.GetInstance().security_key = rootNode["user"]["security_key"];
            AccountManager.GetInstance().settings = rootNode["user"]["settings"];
            AccountManager.GetInstance().inventory = rootNode["user"]["inventory"];
            AccountManager.GetInstance().SetMazo(0);
            AccountManager.GetInstance().skins = rootNode["skins"];
            AccountManager.GetInstance().setMoney(int.Parse(rootNode["user"]["money"]));
            AccountManager.GetInstance().SetDiamonds(int.Parse(rootNode["user"]["diamonds"]));
            AccountManager.GetInstance().SetXP(int.Parse(rootNode["user"]["xp"]));
            // keyhash and keytime from this reply are both kept in WWWSecureForm's static state.
            // The Photon connection starts only after every account field is set, because
            // ConnectToGameServer reads the name, id and security key from AccountManager.
            WWWSecureForm.SetServerTimestamp(int.Parse(rootNode["keytime"]));
            

            // Connect to PHOTON
            ConnectToGameServer();
        }
        else
        {
            // Any info value not handled above, including an empty one, ends up here.
            PanelAlert.Alert(
                "Erreur de connexion inconnue, votre connexion internet est peut etre indisponible, trop lente, ou notre serveur est temporairement en panne, en maintenance. Vérifiez aussi votre connexion internet Wifi/Ethernet/3G");
            UIButtonConnection.GetComponent<Button>().interactable = true;
        }
        }catch{
            // Catches every parse or conversion failure in the reply handling and enables the
            // connect button again.
            PanelAlert.Alert(
                "Impossible de communiquer avec le serveur (maintenance?). Vérifiez aussi votre connexion internet Wifi/Ethernet/3G!");
            UIButtonConnection.GetComponent<Button>().interactable = true;
        }
    }

   

    /// <summary>
    /// Shows the update panel and downloads the installer while reporting progress. It then writes
    /// the file to the temp folder, launches it and quits only if a process was actually started.
    /// </summary>
    IEnumerator IEDownloadLastSetup()
    {
        PanelUpdateGame.GetInstance().ShowMe();
        ProgressBar progressBar = PanelUpdateGame.GetInstance().GetProgressBarScript();

        WWW www = new WWW("https://www.game-site.example/webrequest/GetLastVersion.php?system=windows");
        // Polls isDone each frame instead of yielding the WWW, so the bar can update; for example,
        // progress 0.5 shows "50%" and a ratio of 0.5.
        while (!www.isDone)
        {
            progress = "En cours de téléchargement: " + (www.progress * 100f).ToString() + "%...";
            progressBar.SetText(progress);
            progressBar.SetRatio(www.progress);
            yield return null;
        }

        // On a download error the coroutine stops before anything is written to disk.
        if (!string.IsNullOrEmpty(www.error))
        {
            PanelAlert.Alert("Impossible de télécharger l'installation, téléchargez le jeu manuellement sur www.game-site.example");
            yield break;
        }

        string directory = Path.GetTempPath();
        string path = Path.Combine(directory, "setup_blablatopia.exe");

        directory = Path.GetFullPath(path);
        File.WriteAllBytes(directory, www.bytes);
        print("directory: " + directory);

        progress = "Lancement du setup et de l'installation...";
        progressBar.SetText(progress);
        progressBar.SetRatio(1f);

        

        DirectoryInfo di = Directory.GetParent(Application.dataPath);
        string parentPath = di.FullName;
        

       
        try
        {
            // Process.Start can return null without throwing, which gets its own message;
            // exceptions from the launch go to the catch.
            var newProcess = System.Diagnostics.Process.Start(Path.GetTempPath() + "/setup_blablatopia.exe");
            if (newProcess != null)
            {
                Application.Quit();
            }
            else
            {
                PanelAlert.Alert("Impossible de lancer l'installation, téléchargez le jeu manuellement sur www.game-site.example");
            }
        }catch(Exception){
            PanelAlert.Alert("Impossible de lancer l'installation, l'installeur semble corrompu, téléchargez le jeu manuellement sur www.game-site.example");
        }
    }

    /// <summary>
    /// The custom authentication parameters (username, id, version, security_key) go to Photon's
    /// custom authentication check. The outcome arrives asynchronously through the callbacks below,
    /// not through a return value.
    /// </summary>
    void ConnectToGameServer()
    {
        if (PhotonNetwork.connectionState == ConnectionState.Connected)
        {
            PhotonNetwork.Disconnect();
        }
        PhotonNetwork.AuthValues = new AuthenticationValues();
        PhotonNetwork.AuthValues.AuthType = CustomAuthenticationType.Custom;
        PhotonNetwork.AuthValues.AddAuthParameter("username", AccountManager.GetInstance().getPlayerName());
        PhotonNetwork.AuthValues.AddAuthParameter("id", AccountManager.GetInstance().user_id + "");
        PhotonNetwork.AuthValues.AddAuthParameter("version", Config.GetVersion() + "");
        PhotonNetwork.AuthValues.AddAuthParameter("security_key", AccountManager.GetInstance().security_key + "");

        PhotonNetwork.offlineMode = false;
        MapManager.GetInstance().isFirstLoading = true;
        // sendRate is messages per second and sendRateOnSerialize is serialization passes per
        // second; autoJoinLobby false means connecting does not enter the lobby by itself.
        PhotonNetwork.sendRate = 30;
        PhotonNetwork.sendRateOnSerialize = 20;
        PhotonNetwork.autoJoinLobby = false;
        print(PhotonNetwork.connectionState);
        // The "v"-prefixed version is Photon's game version, which keeps clients of different
        // versions apart.
        PhotonNetwork.ConnectUsingSettings("v" + Config.GetVersion());
        PanelAlert.Alert("Connexion au serveur de jeu en cours...");
        print(PhotonNetwork.connectionState);

        print(PhotonNetwork.connectionStateDetailed);
    }

    void Update()
    {
        // Tab moves focus to the selectable below the current one.
        if (Input.GetKeyDown(KeyCode.Tab) && EventSystem.current.currentSelectedGameObject != null)
        {
            Selectable next = EventSystem.current.currentSelectedGameObject.
                GetComponent<Selectable>().FindSelectableOnDown();

            if (next != null)
            {

                // An input field gets a simulated pointer click, so it becomes active and accepts
                // typing right away.
                InputField inputfield = next.GetComponent<InputField>();
                if (inputfield != null)
                    inputfield.OnPointerClick(new PointerEventData(EventSystem.current));

                //if it's an input field, also set the text caret

                EventSystem.current.SetSelectedGameObject(next.gameObject, new BaseEventData(EventSystem.current));
            }

        }
    }

    /// <summary>
    /// Photon calls these handlers by name. Connection failures, a full server and failed
    /// authentication enable the connect button again; a plain disconnect only shows a message.
    /// </summary>
    void OnFailedToConnectToPhoton()
    {
        PanelAlert.Alert("Impossible de se connecter au serveur de jeu!");
        UIButtonConnection.GetComponent<Button>().interactable = true;
    }
    void OnConnectionFail()
    {
        PanelAlert.Alert("Impossible de se connecter au serveur de jeu!");
        UIButtonConnection.GetComponent<Button>().interactable = true;
    }

    void OnPhotonMaxCccuReached()
    {
        PanelAlert.Alert("Le serveur est deja plein, Reessayez plus tard! Ou aidez nous a acheter un serveur plus gros en nous faisant des dons ou en achetant dans la boutique!");
        UIButtonConnection.GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// The reason is only printed to the log, with no alert for the player.
    /// </summary>
    void OnCustomAuthenticationFailed(string debugMessage)
    {
        print("CustomAuthenticationFailed: " + debugMessage);
        UIButtonConnection.GetComponent<Button>().interactable = true;
    }

    void OnDisconnectedFromPhoton()
    {
        print("DisconnectedFromPhoton");
        PanelAlert.Alert("Deconnecte.");
    }

    void OnConnectedToMaster()
    {
        print("OnConnectedToMasterOnConnectedToMaster OnConnectedToMaster LOGIN");
    }

    void OnJoinedLobby()
    {
        print("On Joined Lobby LOGIN");
      
    }

    void OnJoinedRoom()
    {
        print("OnJoinedRoom LOGIN");
    }
}
