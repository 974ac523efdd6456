using UnityEngine;

/// <summary>
/// Wraps arrays in an Items field, since JsonUtility only serializes objects at top level.
/// </summary>
public class JsonHelper
{
    public static string ToJson<T>(T[] array)  //json compatible format
    {
        Wrapper<T> wrapper = new Wrapper<T> { Items = array };
        return JsonUtility.ToJson(wrapper);
    }

    public static T[] FromJson<T>(string json)  //get json from string
    {
        Wrapper<T> wrapper = JsonUtility.FromJson<Wrapper<T>>(json);
        return wrapper.Items;
    }
}

[System.Serializable]
public class Wrapper<T>
{
    public T[] Items;  //items have to be public so they can be written/read
}
