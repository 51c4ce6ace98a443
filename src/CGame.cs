using System;
using System.Collections.Generic;
using UnityEngine;
using ServerCommunication;

public class CGame : MonoBehaviour
{	
	#region Static members
	/// <summary>
	/// splash is the zero value, so a default eApplicationLevel means splash.
	/// </summary>
	public enum eApplicationLevel
	{
		splash,
		mainMenu,
        levelEditor,
	};
	public static string VERSION = "2.1.1";
	public static string SUBVERSION = "3.5";
	public static LevelSaveData editorTryLevel;
	public MenuLayer p_menuLayer;
	public PopupLayer p_popupLayer;
	public GameMode p_gameMode;
	/// <summary>
	/// These statics are shared by every CGame. Each instance holds its own p_ fields above.
	/// </summary>
	public static MenuLayer menuLayer;
	public static PopupLayer popupLayer;
	public static GameMode gameMode;
	/// <summary>
	/// Stays null until assigned, so members reached through Instance throw before then.
	/// </summary>
	public static CGame Instance = null;
	#endregion
	
	#region Unity Stuff
	public Camera GUICamera;
	public Camera GameCamera;
	public Camera DarknessCamera;
	public Transform DarknessRenderPlane;
	/// <summary>
	/// NonSerialized keeps Unity from saving this field or showing it in the inspector, so it has
	/// to be set at runtime.
	/// </summary>
	[NonSerialized]
	public RenderTexture DarknessRenderTexture;
	public GameObject fullDarkPlane;
	#endregion
	
	#region Logic members
	/// <summary>
	/// Contains results gui is currently displayed.
	/// Use this method when you want to continue the game, when results gui is shown.
	/// </summary>
	public static bool IsResultsGUIContinueClick = false;
	private AudioSource audio_ambient;
	
	public static bool HasIPodMusic = false;
	/// <summary>
	/// Multi-touch starts enabled. IsMultiTouchEnabled has only a setter to change it.
	/// </summary>
	private static bool _isMultiTouchEnabled = true;
	
    /// <summary>
    /// These static delegates are null until something subscribes. A static delegate also keeps its
    /// subscribers reachable after their objects are destroyed.
    /// </summary>
    public static System.Action OnStartSync;
    public static System.Action<bool> OnSyncFinished;

    public static int lastItemId;
    public static int lastInboxType;
    #endregion
	
	/// <summary>
	/// Awake
	/// </summary>
	private void Awake ()
    {
    }

    private void onStartSync()
    {
    }

    private void onSyncFinished(bool b)
    {
    }
	
	/// <summary>
	/// Called when [social app request].
	/// </summary>
	/// <param name="adapter">The adapter.</param>
	/// <param name="data">The data.</param>
	public static void OnSocialAppRequest (eSocialAdapter adapter, string data)
    {
        
    }
	
	/// <summary>
	/// Ons the soc requests arrived.
	/// </summary>
	/// <param name="requests">The requests.</param>
	private void OnSocRequestsArrived (List<ItemRequest> requests)
    {
        
	}
	
	/// <summary>
	/// Gets the requests.
	/// </summary>
	private void GetRequests (System.Action<List<ItemRequest>> OnRequestsArrived)
    {
        
    }
	/// <summary>
	/// Unity calls Start after Awake for objects in the loaded scene and before their first Update.
	/// </summary>
	private void Start ()
    {
    }
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update ()
    {
		
	}
	
	/// <summary>
	/// LateUpdate this instance.
	/// </summary>
	private void LateUpdate ()
    {
	}


	/// <summary>
	/// Unity passes true when the app goes to the background and false when it comes back.
	/// </summary>
	private void OnApplicationPause(bool pause)
    {
		
	}
	
	
	/// <summary>
	/// Raises the application quit event.
	/// </summary>
	private void OnApplicationQuit ()
    {
    }
	/// <summary>
	/// Inits the layers.
	/// </summary>
private void InitLayers ()
    {        
    }
	
	/// <summary>
	/// Inits the new game mode.
	/// </summary>
	/// <param name='levelSaveData'>
	/// Level save data.
	/// </param>
	public void InitNewGameMode (LevelSaveData levelSaveData)
    {
    }
	
	public void RestartGameMode ()
    {
    }
	public void DestroyGameMode ()
    {
    }
	/// <summary>
	/// Changes the menu level.
	/// </summary>
	/// <param name='applicationLevel'>
	/// Menu level.
	/// </param>
	public void ChangeApplicationLevel (CGame.eApplicationLevel applicationLevel)
    {
    }
	
	/// <summary>
	/// Sets the layer recursively of a specified GameObject and its children
	/// </summary>
	/// <param name='go'>
	/// Game Object.
	/// </param>
	/// <param name='layer'>
	/// Layer to set.
	/// </param>
	public static void SetLayerRecursively (GameObject go, int layer)
    {
	}
	
	/// <summary>
	/// Raises the IAP purchased general event.
	/// </summary>
	/// <param name='iapId'>
	/// Iap identifier.
	/// </param>
	public void OnIAPPurchasedGeneral (eIAP iapId)
    {
    }
	
	/// <summary>
	/// Raises the purchase failed general event.
	/// </summary>
	/// <param name='iapId'>
	/// Iap identifier.
	/// </param>
	public void OnPurchaseFailedGeneral (eIAP iapId, string message)
    {
    }
	public void OnPurchaseCancelledGeneral (eIAP iapId)
    {
    }
    private void OnIAPProductsSet()
    {
    }

    #region NGUI_Callbacks
    private void OnVideoStart ()
    {
    }
    private void OnVideoFinished ()
    {
    }
    public void OnVirtualCurrencyEarned ()
    {
    }
    public void OnOfferwallRewardEarned (double count, string txID)
    {
		
	}
    #endregion
	
	private void CheckDailyReward ()
    {
    }
	
	/// <summary>
	/// Plaies the sound menu ambient.
	/// </summary>
	public void PlaySoundMenuAmbient ()
    {
    }
	public void PlaySoundMenuAmbient (bool force)
    {
    }
	
	/// <summary>
	/// Mutes the ambient.
	/// </summary>
	/// <param name='mute'>
	/// Mute.
	/// </param>
	public void MuteAmbient (bool mute)
    {
    }
	public void DestroyMenuAmbient ()
    {
    }
	
	/// <summary>
	/// This property is set-only. Callers can change multi-touch through it but cannot read it
	/// back.
	/// </summary>
	public static bool IsMultiTouchEnabled
    {
		 set
        {
		}
		
	}
	#region Social_Triggers
	#region Facebook
	public void OnFacebookLoggedIn (eSocialAdapter adapter)
    {
    }
	public void OnFacebookLoggedOut (eSocialAdapter adapter)
    {
    }
	public void OnFacebookLoginFailed (eSocialAdapter adapter, string message)
    {
    }
	public void OnFacebookLogoutFailed (eSocialAdapter adapter, string message)
    {
	}
	
	private void GetImage ()
    {
	}
	
	private void OnImageDownloaded (Texture2D texture)
    {
	}
	#endregion
	#endregion
}
