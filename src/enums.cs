/// <summary>
/// Enums for bridge link material, track build mode and scoring outcome.
/// </summary>
public enum BridgeLinkType
{
	None  = 0,
	Wood  = 1,
	Steel = 2,
	Cable = 3
}

public enum BuildTrackMode 
{
	Auto 	= 0,
	Track 	= 1,
	NoTrack = 2
}

public enum ScoringResult
{
    Undecided,
    Failure,
    Success
}
