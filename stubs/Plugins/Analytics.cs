// Stand-in for the analytics service: it records the names of the events it is sent.
using System.Collections.Generic;

public class JFFAnalytics
{
	public static JFFAnalytics Instance = new JFFAnalytics();

	public readonly List<string> events = new List<string>();

	void Track( string name ) { events.Add( name ); }

	public void ShowStartGamePopupGUI() { Track( "ShowStartGamePopupGUI" ); }
	public void CloseStartGamePopupGUI() { Track( "CloseStartGamePopupGUI" ); }
	public void ShowLevelCompletedGUI( object results ) { Track( "ShowLevelCompletedGUI" ); }
	public void ShowMissionInfoGUI() { Track( "ShowMissionInfoGUI" ); }
	public void CloseMissionInfoGUI() { Track( "CloseMissionInfoGUI" ); }
	public void ShowReadyPopupGUI() { Track( "ShowReadyPopupGUI" ); }
	public void ReadyPopupGUI() { Track( "ReadyPopupGUI" ); }
	public void ShowIAPScreenGUI() { Track( "ShowIAPScreenGUI" ); }
	public void CloseIAPScreenGUI() { Track( "CloseIAPScreenGUI" ); }
	public void ShowAboutGUI() { Track( "ShowAboutGUI" ); }
	public void CloseAboutGUI() { Track( "CloseAboutGUI" ); }
}
