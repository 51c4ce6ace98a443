/// <summary>
/// The menu's states.
/// </summary>
public class StateMachine
{
	/// <summary>
	/// GetState gives the first stored object that is a T, or else creates and keeps a new one, so
	/// each state is shared.
	/// </summary>
	public static StateMachine instance = new StateMachine();

	System.Collections.Generic.List<object> states = new System.Collections.Generic.List<object>();

	public T GetState<T>() where T : new()
	{
		foreach( object state in states )
			if( state is T )
				return (T)state;
		T created = new T();
		states.Add( created );
		return created;
	} // end GetState()
}
