using UnityEngine;

/// <summary>
/// The "share the game" prompt on the map. Sharing stores Keys.Share = 1, so the prompt is not
/// offered again; closing stores nothing.
/// </summary>
public class ShareManager : MonoBehaviour
{
    public string ShareText;

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void OnShareClicked()
    {
        AudioManager.Instance.ButtonDown();
        print("Share: " + ShareText);
        DataBase.SetSecureString(DataBase.Keys.Share, "1", MainMenu.FinalAppleId);
        gameObject.SetActive(false);
    }

    public void OnCloseClicked()
    {
        AudioManager.Instance.ButtonDown();
        gameObject.SetActive(false);
    }
}
