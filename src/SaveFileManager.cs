/*
 * Stores serializable objects as binary files named after a key, under a PlayerData folder in the
 * persistent data path. Save writes the object, Load reads it back by the same key, and Clear
 * deletes it. All three build the same path, so keys must match exactly.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class SaveFileManager : MonoBehaviour {
    
   static string cashPath = Application.persistentDataPath + "/PlayerData/";

    public static void SaveCharactor<T>(T _object,string _name) where T :class
	{
		if (_object == null)
			return;
		BinaryFormatter bf = new BinaryFormatter();

        if (!Directory.Exists(cashPath))
        {
            Directory.CreateDirectory(cashPath);
        }
		
		string pathPlus = cashPath  + _name + ".data";
		// FileMode.Create overwrites any earlier save with the same name.
		FileStream file = new FileStream(pathPlus, FileMode.Create);

		bf.Serialize(file, _object);

		file.Flush();
		file.Close();
	}

    /// <summary>
    /// 
    /// </summary>
    /// <typeparam name="T">指明数据的类型 </typeparam>
    /// <returns></returns>
	public static T LoadCharactor<T>(string _name) where T :class
	{
		if (string.IsNullOrEmpty(_name))
			return null;
		
		if(!Directory.Exists(cashPath))
		{
			return null;
		}
		
		string pathPlus =  cashPath + _name + ".data";
		if (!File.Exists(pathPlus))
			return null;
		FileStream file = new FileStream(pathPlus, FileMode.Open);

		BinaryFormatter bf = new BinaryFormatter();

        object teObject = null;

        try
        {
            teObject = bf.Deserialize(file);
        }
        catch
        {
            teObject = null;
        }
                
		file.Close();

		// Returns null when the file is missing or unreadable, or when it holds a different type.
		return (teObject as T);
	}

	public static void ClearCharactorSave(string _name)
	{
		if (string.IsNullOrEmpty(_name))
			return;
		
		if(!Directory.Exists(cashPath))
		{
			return;
		}
		
		string pathPlus =  cashPath + _name + ".data";
		if (File.Exists(pathPlus))
			File.Delete(pathPlus);
		
	}

}
