using System.Collections;

namespace P31RestKit
{
	/// <summary>
	/// A request about a level on the level server: the level's fields to create it with, or the
	/// level to fetch (by id, or by list type and page).
	/// </summary>
	public class GetMapDataRequest
	{
		public Hashtable fields;
		public int customLevelType = -1;
		public int page = -1;
		public int mapId = -1;

		public GetMapDataRequest( Hashtable fields )
		{
			this.fields = fields;
		}

		public GetMapDataRequest( int customLevelType, int page, int mapId )
		{
			this.customLevelType = customLevelType;
			this.page = page;
			this.mapId = mapId;
		}
	}
}
