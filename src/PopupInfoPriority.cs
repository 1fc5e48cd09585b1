/*
 * Immutable record of one info popup request: its priority, text, close type, picture, title-only
 * flag, and an optional callback with its arguments, all exposed through read-only properties.
 */
using UnityEngine;

public class PopupInfoPriority
{
	/// <summary>
	/// Named levels for the priority argument, from 2 for the rater up to 50 for low.
	/// </summary>
	public const int POPUP_PRIOTITY_RATER = 2;
	public const int POPUP_PRIOTITY_TIME_CHALLENGE = 5;
	public const int POPUP_PRIOTITY_NEW_HOUSE = 10;
	public const int POPUP_PRIOTITY_NEW_CAT = 20;
	public const int POPUP_PRIOTITY_NEW_ITEM = 30;
	public const int POPUP_PRIOTITY_INFO = 40;
    public const int POPUP_PRIOTITY_LOW = 50;

	int priority;
	string text;
	PopupInfo.infoPopupCloseType closeType;
	PopupInfo.infoPopupPictureType picture;
	bool titleOnly;
	

	PopupCallbackManager.popupCallbackMethod callbackMethod;
	object[] args;

	/// <summary>
	/// closeType comes before text in the argument order. With no trailing arguments, params gives
	/// args an empty array, not null.
	/// </summary>
	public PopupInfoPriority(int priority, PopupInfo.infoPopupCloseType closeType, string text, PopupInfo.infoPopupPictureType picture, bool titleOnly = false, 
	                         PopupCallbackManager.popupCallbackMethod callbackMethod = null, params object[] args)
	{
		this.priority = priority;
		this.text = text;
		this.closeType = closeType;
		this.picture = picture;
		this.titleOnly = titleOnly;
		this.callbackMethod = callbackMethod;
		this.args = args;		
	}

	public int Priority
	{
		get{return priority;}
	}
	
	public string Text
	{
		get{return text;}
	}
	
	public PopupInfo.infoPopupCloseType CloseType
	{
		get{return closeType;}
	}
	
	public PopupInfo.infoPopupPictureType Picture
	{
		get{return picture;}
	}

	public bool TitleOnly
	{
		get{return titleOnly;}
	}
	
	public PopupCallbackManager.popupCallbackMethod  CallbackMethod
	{
		get{return callbackMethod;}
	}

	public object[] Args
	{
		get{return args;}
	}
}
