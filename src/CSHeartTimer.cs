using UnityEngine;
using System;

public class CSHeartTimer : MonoBehaviour
{
    /// <summary>
    /// Holds DateTime.MinValue until it is assigned.
    /// </summary>
    private DateTime lastPlayDate;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnApplicationQuit()
    {

    }
}
