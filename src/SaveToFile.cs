/*
 * Appends one line to Log.txt in Application.persistentDataPath, creating the file on first use.
 * The writer is closed after every call.
 */
using UnityEngine;
using System.IO;

public class SaveToFile : MonoBehaviour
{

    public static void Save(string MEssage)
    {
        FileInfo fileInfo = new FileInfo(Path.Combine(Application.persistentDataPath, "Log.txt"));
        StreamWriter writer;
        if (!fileInfo.Exists)
        {
            writer = fileInfo.CreateText();
        }
        else
        {
            writer = fileInfo.AppendText();
        }
        writer.WriteLine(MEssage);
        writer.Close();
    }
}
