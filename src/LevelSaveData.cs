/*
 * Serializable description of a user level and its upload. MyDictionaryIntInt keeps int pairs as
 * two parallel lists, so entry i of key matches entry i of value. LevelSaveData holds the level's
 * metadata, encoded map data and camera settings. SaveToServer packs the uploaded fields into a
 * Hashtable. For id −1 it creates the level and then posts the rated table under the new id;
 * otherwise it updates the level in place. On every path, OnSaveFinished reports success or
 * failure together with the level's mapIndex.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable()]
public class MyDictionaryIntInt
{
	public List<int> key;
	public List<int> value;
	
	public MyDictionaryIntInt()
	{
		key = new List<int>();
		value = new List<int>();
	}
	
	/// <summary>
	/// Add appends without checking for an existing key, so duplicate keys are kept.
	/// </summary>
	public void Add(int k, int v)
	{
		key.Add(k);
		value.Add(v);
	}
}

[System.Serializable]
public class LevelSaveData
{
	public enum eCustomLevelType
	{
		Recommended = 1,
		Popular		= 2,
		New			= 3,
		Favourites  = 4,
		MyLevel		= 5,
	};

	/// <summary>
	/// Excluded from serialization, like mapIndex and FriendsScore.
	/// </summary>
	[NonSerialized]
	public Episode.eID episodeId;
	
	[NonSerialized]
	public int mapIndex;
	
	/// <summary>
	/// Copied key by key into the rated request after a new level is created, so it must not be
	/// null at that point.
	/// </summary>
	public Dictionary<string, int> rated;
	
	public Dictionary<string, int> recommended;
	
	public MyDictionaryIntInt physObjProperties;
	
	public List<string> favourites;
	
	public string name;
	
	public int id;
	
	public int reqLevelId;

	public bool isPrologue;
	
	public string creatorId;
	
	public string data;
	
	public float rating;
	
	public int ratecount;
	
	public long date;
	
	public int downloadCount;
	
	public int style = 0;
	
	public string url;
	
	private Texture2D pic;

	public int timeLimit;
	
	public int pacEscape;

	public string password; // null if there is no password.

	public float camX;
	public float camY;
	public int camOx;
	public int camOy;
	
	public int hasTaskKey;

	public int isFullDark;

	/// <summary>
	/// Format version of the level data; version 1 stores the blocks of moving platforms.
	/// </summary>
	public int version;

	/// <summary>
	/// The player's character for this level: 0 plays alone, 1 the second character.
	/// </summary>
	public int CharacterIndex;

	public bool LevelCompleted;

	/// <summary>
	/// Stars the player has reached on this level, 0 to 5.
	/// </summary>
	public int stars;

	[NonSerialized]
	public List<SocialLevelScore> FriendsScore = new List<SocialLevelScore>();
	
	public void LoadHashtable(Hashtable data)
	{
		if (Data.Instance.SettingsStateManager.SettingsState.myadmin == true)
		{

			Debug.LogError("camX : " + camX);
			Debug.LogError("camY : " + camY);
			Debug.LogError("camOx : " + camOx);
			Debug.LogError("camOy : " + camOy);
		}
	}
	
	public void SaveToServer(System.Action<bool, int> OnSaveFinished)
	{
		Hashtable ht = new Hashtable();
		
		{
			{
				ht["ownerId"] = creatorId;
				// imageUrl is sent only when url is set.
				if (url != null)
				{
				ht["imageUrl"] = url; // 이미지 URL: 
				}
				ht["name"] = name;
				ht["data"] = data; //계단 형식 문자열
				ht["timestamp"] = date; // 기록
				ht["style"] = style; // 미로스타일 적용하거나 말지 체크
				ht["timeLimit"] = timeLimit; //플레이 시간 제한	
				ht["pacescape"] = pacEscape; //팩맨 탈출 조건	
				ht["camx"] = camX;
				ht["camy"] = camY;
				ht["camOx"] = camOx;
				ht["camOy"] = camOy;

				ht["hasTaskKey"] = hasTaskKey;

				// For the mission episode, when a time limiter exists, the limiter's editor time
				// limit overrides timeLimit.
				if (MissionTaskTimeLimiter.Instance != null && Master.MISSION_EPISODE_ID == episodeId.ToInt())
				{
					if (!ht.ContainsKey("timeLimit"))
						ht.Add("timeLimit", MissionTaskTimeLimiter.Instance.GetTimeLimitFromEditor());
					else 
						ht["timeLimit"] = MissionTaskTimeLimiter.Instance.GetTimeLimitFromEditor();
					Debug.Log("TIMELIMIT="+(int)ht["timeLimit"]);
				}
				if (Data.Instance.SettingsStateManager.SettingsState.myadmin == true)
				{

					Debug.LogWarning("CAMERA POSITION : X = " + ht["camx"] + ", Y = " + ht["camy"]);
				}
			}
		}
		
		// isPrologue is sent only for a prologue challenge.
		if (Data.Instance.challengedLevel != null)
		{
			if (Data.Instance.challengedLevel.isPrologue == true)
			{
				ht["isPrologue"] = 1;
			}
		}
		
		// An id of −1 marks a level not yet on the server: the level is created, and the first
		// value returned is taken as its new id.
		if (id == -1)
		{
			HttpConnector.PostMapData(new P31RestKit.GetMapDataRequest(ht), (loadedData) => {
				
				// An empty response counts as a failure and shows a popup.
				if (loadedData.Count != 0)
				{
					int newId = (int)loadedData[0];
					
					{
						Hashtable hashTable = new Hashtable();
						
						// The rated table is copied into a Hashtable for the request.
						foreach (string key in rated.Keys)
						{
							hashTable[key] = rated[key];
							
						}
						
						HttpConnector.PostMapDataRated(new P31RestKit.GetMapDataRatedRequest(newId, hashTable), (loadedDataWithHashTable) => {
							OnSaveFinished(true, mapIndex);
						}, (str, err) => {
							OnSaveFinished(false, mapIndex);
							P31RestKit.PopupManager.Popup((string)err);
						});		
					}
				}
				else
				{
					OnSaveFinished(false, mapIndex);
					P31RestKit.PopupManager.Popup("Level is not registered.");
				}
			}, (str, err) => {
				OnSaveFinished(false, mapIndex);
				P31RestKit.PopupManager.Popup((string)err);
			});		
		}
		else
		{
			// An existing level is updated under its id; success is reported before the follow-up
			// fetch, whose results are ignored.
			HttpConnector.PutMapData(new P31RestKit.PutMapDataRequest(id.ToString(), ht), (loadedData) => {
				OnSaveFinished(true, mapIndex);
				HttpConnector.GetMapData(new P31RestKit.GetMapDataRequest(-1, -1, id), (loadedDataData) => {
					return;
				}, (str, err) => {
					return;
				});
			}, (str, err) => {
				OnSaveFinished(false, mapIndex);
				P31RestKit.PopupManager.Popup((string)err);
			});
		}
	}
}
