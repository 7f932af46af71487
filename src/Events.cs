/*
 * Shared string constants: screen message names for start, restart, game over and pause states, a
 * daily key, initial and current-character keys, and a relative path for a temporary PNG.
 */
using UnityEngine;



public static class Events
{
	
	/// <summary> 
	/// screen messages
	/// </summary>
	public const string Start = "Start";
	public const string StartGame = "StartGame";
	public const string Restart= "Restart";
	public const string GameOver = "GameOver";
	public const string PauseOn = "PauseOn";
	public const string PauseOff = "PauseOff";
    public const string PostPauseOn = "PostPauseOn";


    public const string Daily = "Daily";


    public const string INITIAL = "Initial";
    public const string CURRENTCHAR = "CurrentPersId";

    public const string FILEPATH = "/temp.png";
}
