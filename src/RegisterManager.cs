/*
 * Runs the registration panel. Awake copies username, username2 and email from secure storage into
 * static fields. Start finds the button and input fields under LoginRoot, then deactivates this
 * object. OnLogInClicked fills and locks any fields that already have stored values, then scales
 * the panel in. OnRegisterClicked validates the entries, sends them to Client and waits up to 6
 * seconds. The server's reply passes through RegisterUserCallback to CreateError, whose code 5
 * path stores the new identity and locks the form.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class RegisterManager : MonoBehaviour
{
    public static RegisterManager Instance;

    public Transform LoginRoot;
    public Text[] LoginDetails;
    public Text LoginError;
    private Button LoggonRegisterButton;
    private InputField UserNameFeild;
    private InputField PassWordFeild;
    private InputField EmailFeild;

    public GameObject InGameLoading;

    /// <summary>
    /// Set while a register request is outstanding. CreateError clears it, and the 6-second timer
    /// in OnRegisterClicked reports code 6 only if it is still set.
    /// </summary>
    private bool waitingforServer = false;



    /// <summary>
    /// OnLogInClicked treats "-1" as no stored value. After a successful register, username holds
    /// the id the server returned and username2 holds the typed name.
    /// </summary>
    public static string username;
    public static string username2;
    public static string mail;




    void Awake()
    {
        Instance = this;
        username = DataBase.GetSecureString(DataBase.Keys.Username,MainMenu.FinalAppleId);
        username2 = DataBase.GetSecureString(DataBase.Keys.username2,MainMenu.FinalAppleId);
        mail = DataBase.GetSecureString(DataBase.Keys.Email, MainMenu.FinalAppleId);
    }

    // Use this for initialization
    void Start()
    {
        LoggonRegisterButton = LoginRoot.FindChild("Button").GetComponent<Button>();
        UserNameFeild = LoginRoot.FindChild("Username/InputField").GetComponent<InputField>();
        EmailFeild = LoginRoot.FindChild("Email/InputField").GetComponent<InputField>();
        PassWordFeild = LoginRoot.FindChild("Password/InputField").GetComponent<InputField>();

        gameObject.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnLogInClicked()
    {
        AudioManager.Instance.ButtonDown();


        if (username != "-1")
        {

            // The field shows username2, the typed name, because username can hold the server id
            // instead.
            UserNameFeild.text = username2;
            // get the user name and disable input fields and register button
            LoggonRegisterButton.interactable = false;
            UserNameFeild.interactable = false;

        }
        if (mail != "-1")
        {

            EmailFeild.text = mail;
            // Both blocks disable the register button, so either stored value alone locks
            // registration.
            LoggonRegisterButton.interactable = false;
            EmailFeild.interactable = false;

        }
        LoginRoot.gameObject.SetActive(true);

        StartCoroutine(ScaleUp(LoginRoot.transform, Vector3.zero, Vector3.one, 0.15f));

    }
    public void OnOginExitClicked()
    {
        AudioManager.Instance.ButtonDown();

        // The panel is deactivated only after the shrink finishes, through the coroutine callback.
        StartCoroutine(ScaleUp(LoginRoot.transform, Vector3.one, Vector3.zero, 0.15f, () =>
        {
            LoginRoot.gameObject.SetActive(false);
        }));


    }
    public void OnRegisterClicked()
    {
        AudioManager.Instance.ButtonDown();


        LoginError.gameObject.SetActive(false);

        // All three LoginDetails entries (username, email and password) are required; an empty one
        // shows error 0 and nothing is sent.
        for (int i = 0; i < 3; i++)
        {
            if (LoginDetails[i].text.Length == 0)
            {
                CreateError(0);
                return;
            }
        }


        string m_inappropriateWordsString = "sex,porn,dick,kir,boob,cock,blowjob,rimjob,handjob,bbw,bbc,jerk,ass,anal,milf,blumpkin,cunt,vagina,pussy,gay,lesbian,bitch,whore,hoe,chick,hashar,kos,cos,dayus,pofiooz,pofiuz,shit,alat,cum,facial,anus,nipple,fellatio,fingering,femdom,xxx,bdsm,piss,fetish,erotic,incest,fuck,penis,tit,horny,prostitute,gloryhole,deepthroat,jakesh,jende,harze,jagh,masturbat,dildo,condom,kardan,amme,khaye,testicle,tokhm,parde,period,shash,fornicate,intercourse,koon,coon,cir,pestoon,mame,pashm,dp,penetration,suck,kandom,candom,kondom";

        string faWords = "کیر،کوس،کس،پوف،پف،جنده،هرزه،گوه،کون،کن،کرد،لاپا،خایه،خوایه،جق،قهوه،پرده،پریود،پستون،ممه،سینه،گه،آلت،تناسل،فاک،ساک،گی،لز،پورن،واژن،شوشول،دودول،مامله،سوراخ،انگشت،مستراب،مواال،مثانه،تخم،بیضه،پاره";

        string[] badWords = m_inappropriateWordsString.Split(',');
        string[] aWords = faWords.Split('،');


        string tmpUserNameString = LoginDetails[0].text;
        tmpUserNameString = tmpUserNameString.ToLower();

        // The name is lowercased and matched by substring, so any name that contains a listed
        // entry anywhere is refused with error -1.
        foreach (string badWord in badWords)
        {
            if (tmpUserNameString.Contains(badWord))
            {
                CreateError(-1);
                return;
            }
        }

        // The overlay stays up until the callback arrives or the 6-second timer fires. The timer
        // always hides it, but shows error 6 only if no reply has cleared waitingforServer.
        InGameLoading.SetActive(true);
        waitingforServer = true;
        // LoginDetails[1] is passed as the email and LoginDetails[2] as the password.
        Client.Instance.SetRegisterUser(LoginDetails[0].text, LoginDetails[1].text, LoginDetails[2].text, RegisterUserCallback);
        MyTime.IInvoke(() =>
            {
                InGameLoading.SetActive(false);
                if (waitingforServer == true)
                {
                    CreateError(6);
                }
            }, 6);

    }

    /// <summary>
    /// Shows the message for a result code and always clears waitingforServer. Code -1 is a refused
    /// name and 0 an empty field. Server replies "Duplicate", "Email" and "Username" map to 1, 3
    /// and 4, and any other reply maps to 2. Code 5 is success and 6 is the timeout. Each text goes
    /// through NBidi LogicalToVisual, and then underscores are replaced with character 0x9D.
    /// </summary>
    void CreateError(int code)
    {
        waitingforServer = false;
        LoginError.gameObject.SetActive(true);
        if (code == -1)
        {
            LoginError.color = Color.red;
            LoginError.text = NBidi.NBidi.LogicalToVisual("نام کاربری مناسب نیست.").Replace('_', (char)0x9d);
        }

        if (code == 0)
        {
            LoginError.color = Color.red;
            LoginError.text = NBidi.NBidi.LogicalToVisual("همه_ی فیلد_ها اجباری می_باشند").Replace('_', (char)0x9d);
        }

        if (code == 1)
        {
            LoginError.color = Color.red;
            LoginError.text = NBidi.NBidi.LogicalToVisual("نام کاربری تکراری می_باشد").Replace('_', (char)0x9d);
        }
        if (code == 2)
        {
            LoginError.color = Color.red;
            LoginError.text = NBidi.NBidi.LogicalToVisual("خطا در برقراری ارتباط").Replace('_', (char)0x9d);

            UnityAndroidExtras.instance.makeToast("خطا در اتصال به شبکه", 1);
        }
        if (code == 3)
        {
            LoginError.color = Color.red;
            LoginError.text = NBidi.NBidi.LogicalToVisual("ایمیل اشتباه است").Replace('_', (char)0x9d);
        }
        if (code == 4)
        {
            LoginError.color = Color.red;
            LoginError.text = NBidi.NBidi.LogicalToVisual("نام کاربری باید بین 5 تا 20 حرف باشد").Replace('_', (char)0x9d);
        }
        if (code == 5)
        {
            LoginError.text = NBidi.NBidi.LogicalToVisual("با موفقیت ثبت نام کردید").Replace('_', (char)0x9d);
            LoginError.color = Color.green;
            LoggonRegisterButton.interactable = false;
            UserNameFeild.interactable = false;
            PassWordFeild.interactable = false;
            EmailFeild.interactable = false;

            print(username);
            print(UserNameFeild.text.Trim());
            // By this point username already holds the id set in RegisterUserCallback. The trimmed
            // typed name and email are stored beside it.
            DataBase.SetSecureString(DataBase.Keys.Username, username, MainMenu.FinalAppleId);
            DataBase.SetSecureString(DataBase.Keys.username2, UserNameFeild.text.Trim(), MainMenu.FinalAppleId);
            DataBase.SetSecureString(DataBase.Keys.Email, EmailFeild.text.Trim(), MainMenu.FinalAppleId);

            MyTime.IInvoke(() =>
            {
                OnOginExitClicked();
            }, 1);

            // The static fields get the untrimmed text, unlike the trimmed values stored just
            // above.
            username2 = UserNameFeild.text;
            mail = EmailFeild.text;

            if (LevelsInformation.Instance)
            {
                LevelsInformation.Instance.CheaKRegister();
            }
            UnityAndroidExtras.instance.makeToast("شما با موفقیت ثبت نام کردید", 1);
        }

        if (code == 6)
        {
            LoginError.color = Color.red;
            LoginError.text = NBidi.NBidi.LogicalToVisual("سرعت اینترنت بسیار پایین است").Replace('_', (char)0x9d);
        UnityAndroidExtras.instance.makeToast("خطا در اتصال به شبکه", 1);
        }

    }

    void RegisterUserCallback(string code, string USerID = "-1")
    {
        InGameLoading.SetActive(false);
        // username is overwritten before the code is checked, so a failed reply also changes it,
        // to "-1" when the caller passes only a code.
        username = USerID;
        if (code == "Ok")
        {
            CreateError(5);

            if (MapManager.Instance)
            {
                MapManager.Instance.UpdateLevels();
            }
        }
        else if (code == "Duplicate")
        {
            CreateError(1);

        }
        else if (code == "Email")
        {
            CreateError(3);

        }
        else if (code == "Username")
        {
            CreateError(4);

        }
        else
        {
            CreateError(2);

        }

    }

    /// <summary>
    /// Lerps localScale between the two vectors, advancing i by MyTime.DeltaTime / time each frame.
    /// With time 0.15 and 1/60 s frames, i reaches 1 after about 9 or 10 frames. Vector3.Lerp
    /// clamps any overshoot, and callback runs after the last frame.
    /// </summary>
    IEnumerator ScaleUp(Transform trans, Vector3 from, Vector3 to, float time, Action callback = null)
    {
        float i = 0;
        float rate = 1 / time;
        while (i < 1)
        {
            i += MyTime.DeltaTime * rate;
            Vector3 Delta = Vector3.Lerp(from, to, i);
            trans.localScale = new Vector3(Delta.x, Delta.y, Delta.z);
            yield return null;
        }

        if (callback != null)
            callback();
    }
}
