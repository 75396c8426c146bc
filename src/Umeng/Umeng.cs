/*
 * Defines a sample component that calls Umeng.GA.StartLevel with a sample level name. It also
 * defines an Analytics holder exposing a read-only static AppKey and ChannelId. UmengManager is a
 * component that persists across scene loads, and CreateUmengManger builds a GameObject carrying
 * it.
 */
using UnityEngine;
using Umeng;

public class Example2 : MonoBehaviour
{
    void Start()
    {
    	Umeng.GA.StartLevel("your level name");
	}
} 

namespace Umeng
{    
    public class Analytics
    {
		private static string _AppKey;
        private static string _ChannelId;

        public static string AppKey
        {
            get
            {
                return Analytics._AppKey;
            }
        }

        public static string ChannelId
        {
            get
            {
                return Analytics._ChannelId;
            }
        }

        private static void CreateUmengManger()
        {
            // AddComponent runs UmengManager.Awake at once on this active object, so it is marked
            // to persist before it is named.
            GameObject gameObject = new GameObject();
            gameObject.AddComponent<UmengManager>();
            gameObject.name = "UmengManager";
        }
    }
}

public class UmengManager : MonoBehaviour
{
    private bool isPause = true;

    void Awake()
    {
        // Keeps the manager object alive across scene loads.
        DontDestroyOnLoad(transform.gameObject);
    }
}
