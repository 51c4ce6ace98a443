// Stand-in for the social/sign-in SDK (lobby, Facebook lobby, players, events, level scores and
// the sign-in manager). Nobody is signed in until the host's own call of SocialManager.SignIn.
using System.Collections.Generic;
using UnityEngine;

public class SocialPlayer
{
	public string id;
	public string name;

	public SocialPlayer( string id, string name )
	{
		this.id = id;
		this.name = name;
	}
}

public class SocialPlayerCollection : List<SocialPlayer>
{
	public SocialPlayerCollection() { }
	public SocialPlayerCollection( int capacity ) : base( capacity ) { }

	/// <summary>The index of the entry at that position, -1 when the collection is shorter.</summary>
	public int IndexOf( int position ) { return position >= 0 && position < Count ? position : -1; }
}

public class SocialLevelScore
{
	public string PlayerID;
	/// <summary>Seconds the player took to finish the level.</summary>
	public float Time;
	public int Stars;
}

public class SocialPlayerEvent
{
	readonly string userId;
	public string message;

	public SocialPlayerEvent( string userId, string message )
	{
		this.userId = userId;
		this.message = message;
	}

	public string GetUserID() { return userId; }
}

public class SocialPlayerList
{
	public static SocialPlayerList instance = new SocialPlayerList();
	public List<SocialPlayer> socialPlayerList = new List<SocialPlayer>();
}

public class P31LobbyManager
{
	public static bool isSocialInitialized;
	public static P31LobbyManager instance = new P31LobbyManager();

	public SocialPlayer GetPlayerFromList( string id ) { return SocialPlayerList.instance.socialPlayerList.Find( p => p.id == id ); }
}

public class FacebookLobbyManager
{
	public static FacebookLobbyManager instance = new FacebookLobbyManager();

	public SocialPlayer GetPlayerById( string id ) { return SocialPlayerList.instance.socialPlayerList.Find( p => p.id == id ); }
}

public static class P31Debug
{
	public static void Log( string message ) { Debug.Log( message ); }
}

public class SocialManager : MonoBehaviour
{
	public static string AuthorizedUserId;
	public bool isLoggedIn;
	public List<SocialPlayer> friends = new List<SocialPlayer>();

	/// <summary>host: signs a player in with their friends; the lobby lists them all.</summary>
	public void SignIn( SocialPlayer me, params SocialPlayer[] friendList )
	{
		isLoggedIn = true;
		AuthorizedUserId = me.id;
		P31LobbyManager.isSocialInitialized = true;
		friends = new List<SocialPlayer>( friendList );
		SocialPlayerList.instance.socialPlayerList = new List<SocialPlayer>( friendList );
		SocialPlayerList.instance.socialPlayerList.Insert( 0, me );
	}

	/// <summary>host: signs out; the lobby is empty again.</summary>
	public void SignOut()
	{
		isLoggedIn = false;
		AuthorizedUserId = null;
		P31LobbyManager.isSocialInitialized = false;
		friends.Clear();
		SocialPlayerList.instance.socialPlayerList.Clear();
	}
}
