/*
 * Sends local prefs data to brainCloud and reads it back, in three groups of static calls: player
 * attributes, player statistics and typed entities. Each request builds a fresh brainCloud service
 * object over the wrapper's client and passes static callbacks, so every result arrives later
 * through those callbacks. Read callbacks parse the JSON reply, step into its "data" object and
 * hand the inner part to the matching saver. A missing key or a failed read goes to
 * CloudPrefsManager.cloudReadError. Entity ids returned by the server are cached in prefs per
 * category, and entity updates depend on that cache.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BrainCloud;
using LitJson;

public class CloudPrefsSender : MonoBehaviour {

	/// <summary>
	/// Top-level key of every brainCloud reply parsed here; the other keys are looked up inside its
	/// value.
	/// </summary>
	public static string BCresponseJsonKey = "data";
	/// <summary>
	/// Read together with entityId from an entity reply; its value picks the prefs slot where the
	/// id is stored.
	/// </summary>
	public static string BCresponseJsonEntityTypeKey = "entityType";
	private static string BCresponseJsonStatsKey = "statistics";
	private static string BCresponseJsonAttributesKey = "attributes";
	private static string BCresponseJsonEntitiesKey = "entities";
	private static string BCresponseJsonEntityIdKey = "entityId";

	#region attributes and read

	/// <summary>
	/// Starts the attribute read only. Prefs are not updated when this returns; the outcome comes
	/// through the two callbacks below.
	/// </summary>
	public static void readInitialAttributes(){
		BrainCloudPlayerState bcPS = new BrainCloudPlayerState( BrainCloudWrapper.GetBC() );
		bcPS.GetAttributes(OnReadInitialAttributesSuccess, OnReadInitialAttributesFailure);
	}

	/// <summary>
	/// Needs the reply shaped as data.attributes. The attributes are written to prefs before the
	/// manager is told the read succeeded, so prefs are already filled when it is notified. A
	/// missing key at either level reports a read error.
	/// </summary>
	public static void OnReadInitialAttributesSuccess(string responseData, object cbObject){
		
		JsonData jsonResponse = JsonMapper.ToObject(responseData);
		
		if(BrainCloudJsonHelper.JsonDataContainsKey(jsonResponse, BCresponseJsonKey)){
			JsonData responseContent = jsonResponse[BCresponseJsonKey];
			
			if(BrainCloudJsonHelper.JsonDataContainsKey(responseContent, BCresponseJsonAttributesKey)){
				JsonData attributes = responseContent[BCresponseJsonAttributesKey];

				CloudAttributes.saveAttributesFromCloudToPrefs(attributes);
				
				CloudPrefsManager.Instance.readFromCloudSuccess();
			}
			else{
				CloudPrefsManager.Instance.cloudReadError();
			}
		}
		else{
			CloudPrefsManager.Instance.cloudReadError();
		}	
	}

	public static void OnReadInitialAttributesFailure(int error, int error2, string responseData, object cbObject){
		CloudPrefsManager.Instance.cloudReadError();
	}

	/// <summary>
	/// Only a successful update is reported to the manager. The failure handler is empty, so the
	/// manager hears nothing when an update fails.
	/// </summary>
	public static void sendAttributes(string attributes){
		
		BrainCloudPlayerState bcPS = new BrainCloudPlayerState( BrainCloudWrapper.GetBC() );
		bcPS.UpdateAttributes(attributes, false, OnUpdateAttributesSuccess, OnUpdateAttributesFailure);
	}

	public static void OnUpdateAttributesSuccess(string responseData, object cbObject){
		CloudPrefsManager.Instance.attributesSentSuccess();
	}

	public static void OnUpdateAttributesFailure(int error, int error2, string responseData, object cbObject){
	}

	#endregion

	#region statistics and read

	public static void readInitialStatistics(){
		BrainCloudPlayerStatistics bcPS = new BrainCloudPlayerStatistics( BrainCloudWrapper.GetBC() );
		bcPS.ReadAllPlayerStats(OnReadInitialStatsSuccess, OnReadInitialStatsFailed);
	}

	/// <summary>
	/// Runs the same data-then-statistics check as the attribute read. On success it only stores
	/// the stats in prefs and does not call readFromCloudSuccess. A missing key reports a read
	/// error.
	/// </summary>
	public static void OnReadInitialStatsSuccess(string responseData, object cbObject){

		JsonData jsonResponse = JsonMapper.ToObject( responseData );

		if(BrainCloudJsonHelper.JsonDataContainsKey(jsonResponse, BCresponseJsonKey)){
			JsonData responseContent = jsonResponse[BCresponseJsonKey];
			
			if(BrainCloudJsonHelper.JsonDataContainsKey(responseContent, BCresponseJsonStatsKey)){
				JsonData statistics = responseContent[BCresponseJsonStatsKey];

				CloudStatistics.saveStatsFromCloudToPrefs(statistics);

			}
			else{
				CloudPrefsManager.Instance.cloudReadError();
			}
		}
		else{
			CloudPrefsManager.Instance.cloudReadError();
		}	
	}

	public static void OnReadInitialStatsFailed(int error1, int error2, string responseData, object cbObject){
		CloudPrefsManager.Instance.cloudReadError();
	}

	/// <summary>
	/// Sends the given stats string through IncrementPlayerStats rather than as absolute values.
	/// Both callbacks are empty, so the result is not reported.
	/// </summary>
	public static void sendInitialStatistics(string statistics){
		BrainCloudPlayerStatistics bcPS = new BrainCloudPlayerStatistics( BrainCloudWrapper.GetBC() );
		bcPS.IncrementPlayerStats(statistics, OnInitStatsSuccess, OnInitStatsFailed);
	}

	/// <summary>
	/// First step of a two-step update: it reads all current server stats, and OnReadStatsSuccess
	/// then sends the increments built from them.
	/// </summary>
	public static void updateStatistics(){
		BrainCloudPlayerStatistics bcPS = new BrainCloudPlayerStatistics( BrainCloudWrapper.GetBC() );
		bcPS.ReadAllPlayerStats(OnReadStatsSuccess, OnReadStatsFailed);
	}

	/// <summary>
	/// Turns data.statistics into a dictionary and passes it to
	/// CloudPrefsManager.getStatsIncrementValues, which returns the string sent as increments. If
	/// either key is missing, nothing is sent and no error is reported.
	/// </summary>
	public static void OnReadStatsSuccess(string responseData, object cbObject){
		
		BrainCloudPlayerStatistics bcPS = new BrainCloudPlayerStatistics( BrainCloudWrapper.GetBC() );
		
		JsonData jsonResponse = JsonMapper.ToObject( responseData );
		
		if(BrainCloudJsonHelper.JsonDataContainsKey(jsonResponse, BCresponseJsonKey)){
			JsonData responseContent = jsonResponse[BCresponseJsonKey];
			
			if(BrainCloudJsonHelper.JsonDataContainsKey(responseContent, BCresponseJsonStatsKey)){
				JsonData json = responseContent[BCresponseJsonStatsKey];

				IDictionary d = BrainCloudJsonHelper.getDictionaryFromJsonData(json);

				string stringToSend = CloudPrefsManager.Instance.getStatsIncrementValues (d);
				
				bcPS.IncrementPlayerStats( stringToSend, OnUpdateStatsSuccess, OnUpdateStatsFailed );
			}
		}
	}

	public static void OnReadStatsFailed(int error1, int error2, string responseData, object cbObject){
	}

	public static void OnUpdateStatsSuccess(string responseData, object cbObject){
	}

	public static void OnUpdateStatsFailed(int error1, int error2, string responseData, object cbObject){
	}

	public static void OnInitStatsSuccess(string responseData, object cbObject){
	}
	
	public static void OnInitStatsFailed(int error1, int error2, string responseData, object cbObject){
	}

	#endregion

	#region entities and read
	
	/// <summary>
	/// Asks for every entity of the category; the reply handler keeps only the first one.
	/// </summary>
	public static void readInitialEntity(string category){
		BrainCloudEntity e = new BrainCloudEntity (BrainCloudWrapper.GetBC ());
		e.GetEntitiesByType(category, OnReadInitialEntitySuccess, OnReadInitialEntityFailure);
	}
	
	/// <summary>
	/// Expects data.entities. With at least one entry, the first entity's id and type are cached
	/// first, and its content is saved only if both were present. A missing data key, or an entity
	/// without an id or a type, reports a read error. A missing entities key or an empty list
	/// returns without storing or reporting anything.
	/// </summary>
	public static void OnReadInitialEntitySuccess(string responseData, object cbObject){
		
		JsonData jsonResponse = JsonMapper.ToObject(responseData);
		
		if(BrainCloudJsonHelper.JsonDataContainsKey(jsonResponse, BCresponseJsonKey)){
			JsonData responseContent = jsonResponse[BCresponseJsonKey];
			
			if(BrainCloudJsonHelper.JsonDataContainsKey(responseContent, BCresponseJsonEntitiesKey)){
				JsonData entitiesWrapper = responseContent[BCresponseJsonEntitiesKey];
				
				if(entitiesWrapper.Count > 0){
					JsonData jsonEntityData = entitiesWrapper[0];
					
					if( saveEntityIdToPrefs( jsonEntityData ) ){
						
						CloudEntity.saveEntityToPrefs( jsonEntityData );
						
					}
					else{
						CloudPrefsManager.Instance.cloudReadError();
					}
				}
			}
		}
		else{
			CloudPrefsManager.Instance.cloudReadError();
		}
	}
	
	public static void OnReadInitialEntityFailure(int err1, int err2, string responseData, object cbObject){
		CloudPrefsManager.Instance.cloudReadError();
	}
	
	/// <summary>
	/// Creates a new entity. The success callback caches the id the server assigns, and later
	/// updateEntity calls need that id.
	/// </summary>
	public static void sendInitialEntity(string data, string category){

		BrainCloudEntity e = new BrainCloudEntity (BrainCloudWrapper.GetBC ());
		e.CreateEntity(category, data, null, OnSendInitialEntitySuccess, OnSendInitialEntityFailure);
	}
	
	/// <summary>
	/// Updates the entity by its cached id. When no id is cached, only the multipleABTests category
	/// falls back to creating the entity; every other category returns without sending.
	/// </summary>
	public static void updateEntity(string data, string category){
		BrainCloudEntity e = new BrainCloudEntity (BrainCloudWrapper.GetBC ());
		
		string cachedEntityId = getCachedEntityIdByCategory(category);
		
		// Unknown categories also come back as an empty string, so they end here too.
		if(cachedEntityId == string.Empty){
			if( category == "multipleABTests" ) sendInitialEntity(data, category);
			return;
		}
		
		e.UpdateEntity(cachedEntityId, category, data, null, -1, OnUpdateLevelsSuccess, OnUpdateLevelsFailure);
	}
	
	/// <summary>
	/// Maps the five known category names to their prefs getters, each called with string.Empty.
	/// Any other name yields string.Empty.
	/// </summary>
	private static string getCachedEntityIdByCategory(string category){
		if(category == "levels"){
			return PrefsKeysCloudEntities.getLevelsCloudEntityId(string.Empty);
		}
		else if(category == "characters"){
			return PrefsKeysCloudEntities.getCharactersCloudEntityId(string.Empty);
		}
		else if(category == "stuff"){
			return PrefsKeysCloudEntities.getStuffCloudEntityId(string.Empty);
		}
		else if(category == "playerKeys"){
			return PrefsKeysCloudEntities.getPlayerKeysCloudEntityId(string.Empty);
		}
		else if(category == "multipleABTests"){
			return PrefsKeysCloudEntities.getMultipleABTestsCloudEntityId(string.Empty);
		}
		return string.Empty;
	}
	
	/// <summary>
	/// For levels, characters and stuff it stores the id and also clears that category's changed
	/// flag. playerKeys and multipleABTests only store the id, and an unknown category is ignored.
	/// </summary>
	private static void setEntityId( string entityId, string category ){
		if(category == "levels"){
			PrefsKeysCloudEntities.setLevelsCloudEntityId( entityId.ToString() );
			PrefsKeysCloudEntities.setlevelsCloudEntityChanged( false );		
		}
		else if(category == "characters"){
			PrefsKeysCloudEntities.setCharactersCloudEntityId( entityId.ToString() );
			PrefsKeysCloudEntities.setCharactersCloudEntityChanged( false );	
		}
		else if(category == "stuff"){
			PrefsKeysCloudEntities.setStuffCloudEntityId( entityId.ToString() );
			PrefsKeysCloudEntities.setStuffCloudEntityChanged( false );
		}
		else if(category == "playerKeys"){
			PrefsKeysCloudEntities.setPlayerKeysCloudEntityId( entityId.ToString() );			
		}
		else if(category == "multipleABTests"){
			PrefsKeysCloudEntities.setMultipleABTestsCloudEntityId( entityId.ToString() );			
		}
	}
	
	public static void OnSendInitialEntitySuccess(string responseData, object cbObject){
		checkAndSaveEntityIdToPrefs( responseData );
	}
	
	public static void OnSendInitialEntityFailure(int err1, int err2, string responseData, object cbObject){
	}
	
	public static void OnUpdateLevelsSuccess(string responseData, object cbObject){
	}
	
	public static void OnUpdateLevelsFailure(int err1, int err2, string responseData, object cbObject){
	}
	
	/// <summary>
	/// Unlike the initial read, this ignores the result of saveEntityIdToPrefs, so a create reply
	/// without an id or a type is not reported.
	/// </summary>
	private static void checkAndSaveEntityIdToPrefs(string responseData){
		JsonData jsonResponse = JsonMapper.ToObject(responseData);
		
		if(BrainCloudJsonHelper.JsonDataContainsKey(jsonResponse, BCresponseJsonKey)){
			JsonData responseContent = jsonResponse[BCresponseJsonKey];
			saveEntityIdToPrefs( responseContent );
		}
	}
	
	/// <summary>
	/// Returns true only when both entityId and entityType are present. The type string, not the
	/// requested category, decides which prefs slot gets the id.
	/// </summary>
	private static bool saveEntityIdToPrefs(JsonData json){
		if(BrainCloudJsonHelper.JsonDataContainsKey(json, BCresponseJsonEntityIdKey) && BrainCloudJsonHelper.JsonDataContainsKey(json, BCresponseJsonEntityTypeKey)){
			setEntityId( json[BCresponseJsonEntityIdKey].ToString(), json[BCresponseJsonEntityTypeKey].ToString() );
			return true;
		}
		return false;
		
	}
	#endregion
}
