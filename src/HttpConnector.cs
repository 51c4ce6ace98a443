using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using P31RestKit;

/// <summary>
/// The game's client of its level server. Each call sends one request and hands the reply's list
/// to onSuccess, or the failure (its status and message) to onError. The server's address is the
/// setting MAP_SERVER_URL (an environment variable); without it, http://localhost:8080/.
/// </summary>
public class HttpConnector
{
	static readonly HttpClient client = new HttpClient();

	public static string ServerUrl
	{
		get { return Environment.GetEnvironmentVariable( "MAP_SERVER_URL" ) ?? "http://localhost:8080/"; }
	}

	public static void PostMapData( GetMapDataRequest request, Action<ArrayList> onSuccess, Action<string, object> onError )
	{
		Send( HttpMethod.Post, "maps", request.fields, onSuccess, onError );
	} // end PostMapData()

	public static void PostMapDataRated( GetMapDataRatedRequest request, Action<ArrayList> onSuccess, Action<string, object> onError )
	{
		Send( HttpMethod.Post, "maps/" + request.mapId + "/ratings", request.ratings, onSuccess, onError );
	} // end PostMapDataRated()

	public static void PutMapData( PutMapDataRequest request, Action<ArrayList> onSuccess, Action<string, object> onError )
	{
		Send( HttpMethod.Put, "maps/" + request.mapId, request.fields, onSuccess, onError );
	} // end PutMapData()

	public static void GetMapData( GetMapDataRequest request, Action<ArrayList> onSuccess, Action<string, object> onError )
	{
		Send( HttpMethod.Get, "maps/" + request.mapId, null, onSuccess, onError );
	} // end GetMapData()

	static void Send( HttpMethod method, string path, Hashtable fields, Action<ArrayList> onSuccess, Action<string, object> onError )
	{
		ArrayList list;
		try
		{
			HttpRequestMessage message = new HttpRequestMessage( method, ServerUrl.TrimEnd( '/' ) + "/" + path );
			if( fields != null )
			{
				Dictionary<string, object> body = new Dictionary<string, object>();
				foreach( DictionaryEntry entry in fields )
					body[entry.Key.ToString()] = entry.Value;
				message.Content = new StringContent( JsonSerializer.Serialize( body ), Encoding.UTF8, "application/json" );
			}
			HttpResponseMessage reply = client.Send( message );
			string text = reply.Content.ReadAsStringAsync().Result;
			if( !reply.IsSuccessStatusCode )
			{
				onError( reply.StatusCode.ToString(), ErrorMessage( text ) );
				return;
			}
			list = (ArrayList)ToValue( JsonDocument.Parse( text ).RootElement );
		}
		catch( Exception e ) when ( e is HttpRequestException || e is JsonException || e is InvalidCastException )
		{
			onError( "error", e.Message );
			return;
		}
		onSuccess( list );
	} // end Send()

	static string ErrorMessage( string replyText )
	{
		try
		{
			return JsonDocument.Parse( replyText ).RootElement.GetProperty( "error" ).GetString();
		}
		catch( Exception )
		{
			return replyText;
		}
	} // end ErrorMessage()

	/// <summary>
	/// A JSON value as the callers read it: lists as ArrayList, objects as Hashtable, whole
	/// numbers as int.
	/// </summary>
	static object ToValue( JsonElement e )
	{
		switch( e.ValueKind )
		{
			case JsonValueKind.Array:
				ArrayList list = new ArrayList();
				foreach( JsonElement item in e.EnumerateArray() )
					list.Add( ToValue( item ) );
				return list;
			case JsonValueKind.Object:
				Hashtable table = new Hashtable();
				foreach( JsonProperty p in e.EnumerateObject() )
					table[p.Name] = ToValue( p.Value );
				return table;
			case JsonValueKind.Number:
				int i;
				return e.TryGetInt32( out i ) ? (object)i : e.GetDouble();
			case JsonValueKind.String:
				return e.GetString();
			case JsonValueKind.True:
			case JsonValueKind.False:
				return e.GetBoolean();
			default:
				return null;
		}
	} // end ToValue()
}
