/*
 * Seeds first-run save data, runs the UpgradeManager initializers and then saves the database.
 * Start only writes a default where the stored secure string is empty: a factory table sized from
 * the factory XML, 120 level-status entries and 120 level-time entries. When no username2 is
 * stored and username is neither null nor "-1", it asks Client for the user's id. GetIDCallBack
 * then moves the typed name into username2 and the returned id into username.
 */
using UnityEngine;

public class DataBaseInitialize : MonoBehaviour
{
    public void PurchaseRealyComplete(bool test)
    {
        print(test);
    }

    private int FactoryCount;

    void Start()
    {
        if (DataBase.GetSecureString("FactoryLevel", MainMenu.FinalAppleId) == string.Empty)
            FactoryIni();

        if (DataBase.GetSecureString(DataBase.Keys.LevelsStatus, MainMenu.FinalAppleId) == string.Empty)
            MapLevelIni();

        if (DataBase.GetSecureString(DataBase.Keys.LevelTimeStatue, MainMenu.FinalAppleId) == string.Empty)
            TimeLevelIni();

        if (DataBase.GetSecureString(DataBase.Keys.username2, MainMenu.FinalAppleId) == string.Empty && RegisterManager.username != "-1" && RegisterManager.username != null)
        {
            Client.Instance.GetUserNameId(RegisterManager.username, GetIDCallBack);
        }

        UpgradeManager.Car_INITILIZE();
        UpgradeManager.Heli_INITILIZE();
        UpgradeManager.Factory_INITILIZE();
        UpgradeManager.Repository_INITIALIZE();
        UpgradeManager.Builder_INITIALIZE();
        UpgradeManager.Plants_INITIALIZE();
        UpgradeManager.Production_INITIALIZE();


        DataBase.SaveDataBase();
    }
    void GetIDCallBack(string id)
    {
        // The swap is made both in secure storage and in the static RegisterManager fields.
        DataBase.SetSecureString(DataBase.Keys.username2, RegisterManager.username, MainMenu.FinalAppleId);

        DataBase.SetSecureString(DataBase.Keys.Username, id, MainMenu.FinalAppleId);

        RegisterManager.username2 = RegisterManager.username;
        RegisterManager.username = id;
        
        print(RegisterManager.username);
        print(RegisterManager.username2);

    }

    void TimeLevelIni()
    {

        string input = string.Empty;
        // Builds 120 comma-terminated entries of 3599, so the string begins "3599,3599," and ends
        // with a trailing comma.
        for (int i = 0; i < 120; i++)
        {
            input += "3599" + ',';
        }
        DataBase.SetSecureString(DataBase.Keys.LevelTimeStatue, input, MainMenu.FinalAppleId);
    }
    void MapLevelIni()
    {

        string input = string.Empty;
        for (int i = 0; i < 120; i++)
        {
            input += "0" + ',';
        }
        DataBase.SetSecureString(DataBase.Keys.LevelsStatus, input, MainMenu.FinalAppleId);

    }

    void FactoryIni()
    {
        FactoryCount = XMLParsing.ReadXml_Factory().Length;
        string input = string.Empty;
        for (int i = 0; i < FactoryCount; i++)
        {
            // Each factory gets three T/F flags, and factory index 1 also has its second flag set
            // to T. With 3 factories the result is "T,F,F,T,T,F,T,F,F,".
            if (i == 1)
            {
                input += "T,T,F,";
            }
            else
            {
                input += "T,F,F,";
            }
        }
        DataBase.SetSecureString("FactoryLevel", input, MainMenu.FinalAppleId);
    }

    void XMLHashCompute()
    {

        string storedHash;

        storedHash = MainMenu.ByteTostring(XMLParsing.GetHashXML_Products());
        DataBase.SetSecureString(DataBase.Keys.XMLHash.ToString(), storedHash, MainMenu.FinalAppleId);


    }
    void CheakXMLHashValidity()
    {
      
    }

    void CallBackXmlHash(string hash)
    {
        // A "-1" reply skips the comparison. Otherwise, a mismatch between the server hash and the
        // local products XML hash calls GameISJailBreaked.
        if (hash == "-1")
        {
            return;
        }
        string iTemHash = MainMenu.ByteTostring(XMLParsing.GetHashXML_Products());
        if (hash != iTemHash)
        {
            GameISJailBreaked();
        }


    }


    void GameISJailBreaked()
    {
        print("you are a fucker boy. you will lost all of your data");
    }
}
