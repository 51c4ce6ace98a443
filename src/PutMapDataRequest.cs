using System.Collections;

namespace P31RestKit
{
	/// <summary>
	/// New fields of an existing level on the level server.
	/// </summary>
	public class PutMapDataRequest
	{
		public string mapId;
		public Hashtable fields;

		public PutMapDataRequest( string mapId, Hashtable fields )
		{
			this.mapId = mapId;
			this.fields = fields;
		}
	}
}
