/*
 * Runs the registration panel. Start stores the panel as the static instance that the login
 * screen's register button toggles, hides it, wires the create and close buttons and sets the
 * placeholders. The create button starts a coroutine that reads the fields and turns the toggles
 * into a gender code. It sends an Account.register request and reports the server's reply as an
 * alert.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using SimpleJSON;

public class PanelRegister : PanelBasic
{
    /// <summary>
    /// Set only in Start, so GetInstance returns null until this panel's Start has run.
    /// </summary>
    private static PanelRegister _instance;

    public GameObject UIButtonCreate;
    public GameObject UIInputFieldUsername;
    public GameObject UIInputFieldMail;
    
    public GameObject UIInputFieldPassword;
    public GameObject UIInputFieldPasswordConfirm;

    public GameObject UIToggleMale;
    public GameObject UIToggleFemale;
    public GameObject UIToggleSecret;

    public GameObject UIButtonClose;

    public static PanelRegister GetInstance()
    {
        return _instance;
    }

    void Start()
    {
        _instance = this;

        // Hiding here keeps the panel closed until ToggleMe is called from the login screen.
        HideMe();
        UIButtonCreate.GetComponent<Button>().onClick.AddListener(() => StartCoroutine(EnumeratorCreateAccount()));
        if (UIButtonClose != null)
        {
            UIButtonClose.GetComponent<Button>().onClick.AddListener(() =>
            {
                HideMe();
            });
        }

        UIInputFieldUsername.GetComponent<InputField>().placeholder.GetComponent<Text>().text = "Nom d'utilisateur";
        UIInputFieldMail.GetComponent<InputField>().placeholder.GetComponent<Text>().text = "E-Mail";
        UIInputFieldPassword.GetComponent<InputField>().placeholder.GetComponent<Text>().text = "Mot de passe";
        UIInputFieldPasswordConfirm.GetComponent<InputField>().placeholder.GetComponent<Text>().text = "Confirmer mdp";
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator EnumeratorCreateAccount()
    {
        string tUsername = UIInputFieldUsername.GetComponent<InputField>().text;
        string tMail = UIInputFieldMail.GetComponent<InputField>().text;
        string tPassword = UIInputFieldPassword.GetComponent<InputField>().text;
        string tPasswordConfirm = UIInputFieldPasswordConfirm.GetComponent<InputField>().text;
        // Gender codes: 0 if the male toggle is on, 1 if only the female toggle is on, otherwise
        // 2. Male wins when both are on.
        string tGender = "2";
        if (UIToggleMale.GetComponent<Toggle>().isOn)
        {
            tGender = "0";
        }
        else if (UIToggleFemale.GetComponent<Toggle>().isOn)
        {
            tGender = "1";
        }
        else
        {
            tGender = "2";
        }

        WWWSecureForm form = new WWWSecureForm("Account.register");
        form.AddField("username", tUsername);
        form.AddField("password", tPassword);
        form.AddField("password2", tPasswordConfirm);
        form.AddField("mail", tMail);
        form.AddField("gender", tGender);


        // As with login, this is a GET request carrying the form in the hash parameter.
        WWW postRequest = new WWW(Config.GetURL_PHP() + "?hash=" + form.GetHash());

        yield return postRequest;
        // A null or empty error counts as a successful transfer; the reply content is judged
        // below.
        if (postRequest.error == null || postRequest.error == string.Empty)
        {
            print(postRequest.text);
            JSONNode jsonNode = JSON.Parse(WWWSecureForm.GetJSONStringFromHashString(postRequest.text));

            // A non-empty messageError from the server is shown verbatim. A reply with neither
            // messageError nor a SUCCESS info value shows nothing.
            if (jsonNode == null)
            {
                PanelAlert.Alert("Impossible de communiquer avec le serveur (maintenance?). Vérifiez aussi votre connexion internet Wifi/Ethernet/3G!");
            }
            else if (jsonNode["messageError"] != null && jsonNode["messageError"] != string.Empty)
            {
                PanelAlert.Alert(jsonNode["messageError"]);
            }
            else if (jsonNode["info"] == "SUCCESS")
            {
                PanelAlert.Alert("Tout est parfait! Vous pouvez maintenant vous connecter avec votre nouveau compte!");
            }
        }
        else
        {
            PanelAlert.Alert("Impossible de communiquer avec le serveur (maintenance?). Vérifiez aussi votre connexion internet Wifi/Ethernet/3G!");
        }
    }
}
