using System.Collections.Generic;
using System.Linq;
using System.IO;
using UnityEngine;

public static class FileHandler
{
    /// <summary>
    /// Each save writes the whole list and replaces the file's content.
    /// </summary>
    public static void SaveToJson<T>(List<T> toSave, string filename)  //specify any list to write in a file
    {
        string content = JsonHelper.ToJson<T>(toSave.ToArray());  //stringify json
        WriteFile(GetPath(filename), content);  //write file from path
    }

    public static List<T> ReadFromJson<T>(string filename)  
    {
        string content = ReadFile(GetPath(filename));  //stringify content from file
        // A missing or empty file gives an empty list, so callers can append to it directly.
        if (string.IsNullOrEmpty(content) || content == "{}")  //check if ok
        {
            return new List<T>();
        }
        return JsonHelper.FromJson<T>(content).ToList();  //return read list
    }

    private static string GetPath(string filename)
    {
        Debug.Log("Path is :" + Path.Combine(Application.persistentDataPath, filename));
        return Path.Combine(Application.persistentDataPath, filename);  //get the generic path
    }

    private static void WriteFile(string path, string content)  //write content to path
    {
        // FileMode.Create truncates an existing file, so old entries never linger.
        FileStream fileStream = new FileStream(path, FileMode.Create);
        using (StreamWriter writer = new StreamWriter(fileStream))
        {
            writer.Write(content);
        }
    }

    private static string ReadFile(string path)  //read content from path
    {
        if (File.Exists(path))
        {
            using (StreamReader reader = new StreamReader(path))
            {
                string content = reader.ReadToEnd();
                return content;
            }
        }
        return null;
    }
}
