using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Keeps the saved state in save.xml under Application.persistentDataPath. It loads the file when
/// it wakes, or starts a fresh state where there is none, and Save writes it at once.
/// </summary>
public class SaveManager : MonoBehaviour
{
    public static SaveManager Instance;

    public SaveState state;

    XmlSerializer Serializer = new XmlSerializer(typeof(SaveState));

    string SaveFile
    {
        get { return Path.Combine(Application.persistentDataPath, "save.xml"); }
    }

    void Awake ()
    {
        Instance = this;
        if (File.Exists(SaveFile))
        {
            using (var file = File.OpenRead(SaveFile)) { state = (SaveState)Serializer.Deserialize(file); }
        }
        else
        {
            state = new SaveState();
        }
    }

    public void Save()
    {
        using (var file = File.Create(SaveFile)) { Serializer.Serialize(file, state); }
    }
}
