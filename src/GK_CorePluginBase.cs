/*
 * Enumerations for a Game Center plugin: invite responses, connection state, collection scope,
 * time span, data send mode, photo size, match types, turn-based match status, outcomes and
 * participant status, gallery image format and date picker mode.
 */
using UnityEngine;

public enum GK_InviteRecipientResponse {

	Accepted,
	Declined,
	Failed,
	Incompatible,
	UnableToConnect,
	NoAnswer
}




public enum GK_PlayerConnectionState {

	Unknown,
	Connected,
	Disconnected
}



public enum GK_CollectionType {

	FRIENDS,
	GLOBAL
}




public enum GK_TimeSpan {
	
	TODAY,
	WEEK,
	ALL_TIME
}




public enum GK_MatchSendDataMode {
	
	RELIABLE,
	UNRELIABLE
}





public enum GK_PhotoSize {
	GKPhotoSizeSmall,
	GKPhotoSizeNormal
}







public enum GK_MatchType {
	TurnBased,
	RealTime
}





public enum GK_TurnBasedMatchStatus {
	
	Unknown,
	Open,
	Ended,
	Matching
}



public enum GK_TurnBasedMatchOutcome {
	None,
	Quit,
	Won,
	Lost,
	Tied,
	TimeExpired,	
	First,
	Second,
	Third,
	Fourth
}



public enum GK_TurnBasedParticipantStatus {
	Unknown,
	Invited,
	Declined,
	Matching,
	Active,
	Done
}




public enum IOSGalleryLoadImageFormat {
	PNG,
	JPEG
}

public enum IOSDateTimePickerMode {
	/// <summary>
	/// Explicit values start at 1, so a 0 matches no member.
	/// </summary>
	Time = 1,
	Date = 2,
	DateAndTime = 3,
	CountdownTimer = 4
}
