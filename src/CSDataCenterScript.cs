/*
 * Loads assets from Resources by joining an optional folder and a name into a path, and returns
 * them as raw assets, instantiated copies, or rows of split text. The component registers itself
 * in Awake as the shared instance, so Instance returns the last one awakened. The asynchronous
 * variants are coroutines that load synchronously, then yield frames and report through public
 * events. Requests of one kind share one event, so a listener cannot tell which request finished.
 * Nothing is reported for text or XML files that fail to load.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;

public class CSDataCenterScript : MonoBehaviour
{
    /// <summary>
    /// Chooses the character that the text loaders split each line on.
    /// </summary>
    public enum FileSeparateType
    {
        COMMA,      // 逗號
        TAB,        // TAB鍵 
    }

    public delegate void GetTextCallback(ArrayList Data);

    protected static  CSDataCenterScript s_Instance = null;
    /// <summary>
    /// Logs an error when no instance has awoken yet but still returns null, so callers must check
    /// the result.
    /// </summary>
    public static CSDataCenterScript Instance
    {
        get
        {
            if (s_Instance == null)
            {
                Debug.LogError("You Must Add This Script To GameObject");
            }
            return s_Instance;
        }
    }

    public bool m_LoadResource;
    public void Awake()
    {
        s_Instance = this;
    }

    //讀取Resource資料夾內Prefab資料到場景內
    public GameObject LoadPrefab(string name, string folder)
    {
        // Returns the prefab asset itself, not an instance. With an empty folder the name alone is
        // the Resources path; otherwise the path is folder + "/" + name.
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        String PrefabPath = string.Empty;

        if (string.IsNullOrEmpty(folder))
        {
            PrefabPath = name;
        }
        else
        {
            PrefabPath = folder + "/" + name;
        }

        GameObject PrefabObject = Resources.Load(PrefabPath, typeof(GameObject)) as GameObject;
        if (PrefabObject == null)
        {
            Debug.Log("Can not load prefab data : " + PrefabPath, PrefabObject);
            return null;
        }
        return PrefabObject;
    }

    //讀取Resource資料夾內Prefab資料到場景內
    public T LoadPrefab<T>(string name, string folder) where T : class
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        String PrefabPath = string.Empty;

        if (string.IsNullOrEmpty(folder))
        {
            PrefabPath = name;
        }
        else
        {
            PrefabPath = folder + "/" + name;
        }

        // The class constraint allows the as-cast, which yields null when the asset is missing or
        // is not a T.
        T PrefabObject = Resources.Load(PrefabPath, typeof(T)) as T;
        if (PrefabObject == null)
        {
            Debug.Log("Can not load prefab data : " + PrefabPath);
            return null;
        }
        return PrefabObject;
    }

    public GameObject LoadPrefab(string name)
    {
        return LoadPrefab(name, string.Empty);
    }

    //讀取Resource資料夾內Prefab資料到場景內
    public GameObject LoadAndInstantiatePrefab(string name, string folder)
    {
        GameObject PrefabObject = LoadPrefab(name, folder);
        if (PrefabObject == null)
        {
            return null;
        }
        // The copy is placed at the world origin with no rotation, leaving positioning to the
        // caller.
        GameObject g = Instantiate(PrefabObject, Vector3.zero, Quaternion.identity) as GameObject;
        return g;
    }
    public GameObject LoadAndInstantiatePrefab(string name)
    {
        return LoadAndInstantiatePrefab(name, string.Empty);
    }

    public delegate void AsyncLoadingComplete(GameObject obj);
    public event AsyncLoadingComplete m_LoadingCompleteCB;
    /// <summary>
    /// Runs over several frames: it loads, waits one frame, then instantiates and fires
    /// m_LoadingCompleteCB with the copy, or with null if loading failed.
    /// </summary>
    protected IEnumerator LoadPrefabAndInstanceAsync(string name, string folder)
    {
        GameObject g = LoadPrefab(name, folder);

        yield return null;

        if (g != null)
        {
            GameObject g1 = Instantiate(g, Vector3.zero, Quaternion.identity) as GameObject;

            if (m_LoadingCompleteCB != null)
                m_LoadingCompleteCB(g1);

            yield return null;
        }
        else
        {
            if (m_LoadingCompleteCB != null)
                m_LoadingCompleteCB(null);
        }

        g = null;

        yield return null;
    }

    /**
	 * Load Game Object by Async Method
	 * 
	 * @param1 Prefab name
	 * @param2 Prefab folder in Resource folder
	 */
    public void LoadPrefabAndInstanceByAsync(string name, string folder)
    {
        // The coroutine runs on this component, so the component must be active when this is
        // called.
        StartCoroutine(LoadPrefabAndInstanceAsync(name, folder));
    }

    public TextAsset LoadTextFile(string name, string folder)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        String TextPath = string.Empty;

        if (string.IsNullOrEmpty(folder))
        {
            TextPath = name;
        }
        else
        {
            TextPath = folder + "/" + name;
        }

        TextAsset TextObject = Resources.Load(TextPath, typeof(TextAsset)) as TextAsset;
        if (TextObject == null)
        {
            Debug.Log("Can not load prefab data : " + TextPath, TextObject);
            return null;
        }

        Debug.Log("Load text data : " + TextPath, TextObject);
        return TextObject;
    }

    /// <summary>
    /// Always splits on commas, unlike the overload that takes a FileSeparateType. Each entry of
    /// the result is the string[] for one line.
    /// </summary>
    public ArrayList ParseTextFile(TextAsset text)
    {
        //讀入檔案
        if (text == null)
            return null;

        ArrayList s = new ArrayList();

        StringReader sr = new System.IO.StringReader(text.text);
        while (true)
        {
            string aLine = sr.ReadLine();
            // Reading stops at the end of the text or at the first empty line, so any rows after a
            // blank line are dropped.
            if (string.IsNullOrEmpty(aLine))
            {
                break;
            }

            string[] words = aLine.Split(',');
            s.Add(words);
        }

        return s;
    }

    /// <summary>
    /// Synchronous: the callback receives the rows before this method returns, and it is not called
    /// at all when the file cannot be loaded.
    /// </summary>
    public void LoadTextFile(string name, string folder, FileSeparateType type, GetTextCallback callback)
    {
        TextAsset PointerTextFile = LoadTextFile(name, folder);
        if (PointerTextFile == null)
        {
            return;
        }
        ArrayList PointerArrayList = new ArrayList();
        StringReader PointerStringReader = new StringReader(PointerTextFile.text);

        // Comma also serves as the fallback for any other type value.
        char ch = ',';
        if (type == FileSeparateType.COMMA)
            ch = ',';
        else if (type == FileSeparateType.TAB)
            ch = '\t';

        while (true)
        {
            string LineText = PointerStringReader.ReadLine();
            if (string.IsNullOrEmpty(LineText))
            {
                break;
            }

            string[] RowText = LineText.Split(ch);
            PointerArrayList.Add(RowText);
        }

        if (callback != null)
            callback(PointerArrayList);

        PointerArrayList = null;
        PointerStringReader = null;
        PointerTextFile = null;
    }


    public delegate void AsyncLoadingTextFileComplete(ArrayList array);
    public event AsyncLoadingTextFileComplete m_TextFileLoadingCB;
    /// <summary>
    /// Yields once after loading, once after opening the reader and once per row, so a file of N
    /// rows is reported about N + 2 frames after the start.
    /// </summary>
    protected IEnumerator LoadTextFileAsync(string name, string folder, FileSeparateType type)
    {
        TextAsset PointerTextFile = LoadTextFile(name, folder);

        yield return null;

        if (PointerTextFile != null)
        {
            ArrayList PointerArrayList = new ArrayList();
            StringReader PointerStringReader = new StringReader(PointerTextFile.text);

            yield return null;

            char ch = ',';
            if (type == FileSeparateType.COMMA)
                ch = ',';
            else if (type == FileSeparateType.TAB)
                ch = '\t';

            while (true)
            {
                string LineText = PointerStringReader.ReadLine();
                if (string.IsNullOrEmpty(LineText))
                {
                    break;
                }

                string[] RowText = LineText.Split(ch);
                PointerArrayList.Add(RowText);

                yield return null;
            }

            if (m_TextFileLoadingCB != null)
                m_TextFileLoadingCB(PointerArrayList);

            PointerArrayList = null;
            PointerStringReader = null;
        }
        PointerTextFile = null;
    }

    public delegate void AsyncLoadingXMLFileComplete(TextAsset textfile);
    public event AsyncLoadingXMLFileComplete m_XMLFileLoadingCB;
    /// <summary>
    /// Only loads the file and hands the TextAsset to m_XMLFileLoadingCB one frame later; parsing
    /// is left to the listener.
    /// </summary>
    protected IEnumerator LoadXMLFileAsync(string name, string folder)
    {
        TextAsset PointerTextFile = LoadTextFile(name, folder);

        yield return null;

        if (PointerTextFile != null)
        {

            if (m_XMLFileLoadingCB != null)
                m_XMLFileLoadingCB(PointerTextFile);

        }
        PointerTextFile = null;
    }

    public void LoadTextFileByAsync(string name, string folder, FileSeparateType type)
    {
        StartCoroutine(LoadTextFileAsync(name, folder, type));
    }

    /// <summary>
    /// Uses comma separation by default.
    /// </summary>
    public void LoadTextFileByAsync(string name, string folder)
    {
        StartCoroutine(LoadTextFileAsync(name, folder, FileSeparateType.COMMA));
    }

    public void LoadXMLFileByAsync(string name, string folder)
    {
        StartCoroutine(LoadXMLFileAsync(name, folder));
    }

    /// <summary>
    /// Unlike the other loaders, this one logs an empty name before returning null.
    /// </summary>
    public Texture2D LoadTexture(string name, string folder)
    {
        if (string.IsNullOrEmpty(name))
        {
            Debug.Log("Don't have any file name");
            return null;
        }

        String TextPathAndName = string.Empty;

        if (string.IsNullOrEmpty(folder))
        {
            TextPathAndName = name;
        }
        else
        {
            TextPathAndName = folder + "/" + name;
        }

        Texture2D PointerTexture = Resources.Load(TextPathAndName, typeof(Texture2D)) as Texture2D;
        if (PointerTexture == null)
        {
            Debug.Log("Can not load prefab data : " + TextPathAndName, PointerTexture);
            return null;
        }

        Debug.Log("Load texture data : " + TextPathAndName, PointerTexture);

        return PointerTexture;
    }
}
