using System.Collections;

namespace P31RestKit
{
	/// <summary>
	/// The ratings of a level to post to the level server, by rater.
	/// </summary>
	public class GetMapDataRatedRequest
	{
		public int mapId;
		public Hashtable ratings;

		public GetMapDataRatedRequest( int mapId, Hashtable ratings )
		{
			this.mapId = mapId;
			this.ratings = ratings;
		}
	}
}
