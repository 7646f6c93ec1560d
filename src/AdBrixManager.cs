/*
 * Connects a persistent Unity object to the Igaworks Android plugin. Awake initialises the plugin,
 * and Start keeps the first instance across scenes and destroys later copies. Pausing the app ends
 * a plugin session and resuming starts one. AdbrxfirstTimeExperience passes its state string
 * straight to the plugin's Adbrix call.
 */
using UnityEngine;
using IgaworksUnityAOS;

public class AdBrixManager : SystemMonoBehaviour<AdBrixManager>
{
    public static AdBrixManager Instance;

    void Awake()
    {
        Debug.Log("Current Unity version is UNITY_5_3_OR_NEWER");

        Debug.Log("Adbrx InitPlugin ");
        IgaworksUnityPluginAOS.InitPlugin();
    }

        // Use this for initialization
	void Start ()
    {
		// Awake runs before this check, so a duplicate copy still calls InitPlugin before it is
		// destroyed.
		if(Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnApplicationPause(bool pauseStatus)
    {
        if(pauseStatus)
        {
             Debug.Log("go to Background");
             IgaworksUnityPluginAOS.Common.endSession();
        }
        else
        {
             Debug.Log("go to Foreground");
             IgaworksUnityPluginAOS.Common.startSession();
        }
    }

    public void AdbrxfirstTimeExperience(string sState)
    {
        IgaworksUnityPluginAOS.Adbrix.firstTimeExperience(sState);   
    }

    public override void Initialize()
    {
    }
    
    public override void Release()
    {
    }

}
