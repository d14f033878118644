using MiniJSON;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class DifficultyManager : MonoBehaviour
{
    string fileStoratePath = string.Empty, fileName = "LevelDetails.json", _savedData = string.Empty;
    /// <summary>
    /// This field initializer runs when the component is constructed, before Start.
    /// </summary>
    SingletonClass gameManager = SingletonClass.GetInstance();

    void Start()
    {
        fileStoratePath = Application.persistentDataPath;
        print("fileStoratePath is " + fileStoratePath);
        InitializeSaveAndLoadManager();
    }

    void InitializeSaveAndLoadManager()
    {
        // The saved file lives at persistentDataPath/LevelDetails.json.
        FileInfo file = new FileInfo(fileStoratePath + "/" + fileName);
        if (!file.Exists) // checking weather the file exists or not. if not we going to create new file from existing asset file 
        {
            print("File not exists");
            // Only on first run is the bundled GameDetails/LevelDetails resource copied out; later
            // runs keep whatever was saved.
            LoadSavedFileFromDefault();
        }
        LoadGameObjectFromSavedFile();  // here we are taking file contents and converting them for the game manager
    }

    void LoadSavedFileFromDefault()
    {
        TextAsset data = (TextAsset)Resources.Load("GameDetails/LevelDetails", typeof(TextAsset));
        _savedData = data.text;

        WrittingToFile(fileName);// first we are going to write for the first time
    }

    public void WrittingToFile(string savingFileName)
    {
        FileInfo file = new FileInfo(fileStoratePath + "/" + savingFileName);
        StreamWriter writer;
        if (!file.Exists)
        {
            writer = file.CreateText();
        }
        else
        {
            // Deleting first means the new text replaces the old content entirely instead of
            // mixing with it.
            file.Delete();
            writer = file.CreateText();
        }//- Creating and writing into folder

        // Writes whatever _savedData holds; in this class only LoadSavedFileFromDefault sets it,
        // so otherwise it is empty.
        writer.Write(_savedData);
        writer.Close();
        //- Closing file to release memory
    }

    void LoadGameObjectFromSavedFile()
    {
        string allSavedData = string.Empty;
        if (File.Exists(fileStoratePath + "/" + fileName))
        {
            StreamReader reader = File.OpenText(fileStoratePath + "/" + fileName);
            allSavedData = reader.ReadToEnd();
            reader.Close();
        }       
        // If the file is missing, an empty string is parsed; the "as" cast yields null unless the
        // top-level JSON is an object.
        gameManager.mainDifficultyManagerDict = Json.Deserialize(allSavedData) as IDictionary;
    }
}
