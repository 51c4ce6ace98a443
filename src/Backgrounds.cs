/*
 * Sets up the background for the active episode. It places clones of four ghost prefabs at marker
 * objects and shows the root object of the current episode. It turns on more ghost colours as the
 * episode id rises, starts their animations, and tints map tiles toward per-episode saturation
 * thresholds. Init has to run first, because InitGhosts creates the ghost clones that
 * UpdateEpisodeObjects later finds by tag under each marker's parent. EnableEpisode then sets
 * which episode object is active, runs UpdateGreyness and starts the ghost animation coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Backgrounds : MonoBehaviour 
{
    /// <summary>
    /// Ghost prefabs, one per colour. Each is cloned once for every marker in the matching position
    /// list.
    /// </summary>
    public GameObject p_blue_ghost;
    public GameObject p_orange_ghost;
    public GameObject p_pink_ghost;
    public GameObject p_red_ghost;

    /// <summary>
    /// Markers for ghost placement. A marker's parent receives its ghost clones, and
    /// UpdateEpisodeObjects searches that same parent for children tagged Ghost.
    /// </summary>
    public List<GameObject> blue_ghosts_positions;
    public List<GameObject> orange_ghosts_positions;
    public List<GameObject> pink_ghosts_positions;
    public List<GameObject> red_ghosts_positions;
    /// <summary>
    /// One root object per episode, indexed by episode id minus one, so episode 1 is element 0.
    /// </summary>
    public List<GameObject> episodeObjects;

    [System.Serializable]
    public class ThemeCheckpoint
    {
        /// <summary>
        /// One threshold per map tile, read at tile index + 1, so the array needs one entry more
        /// than mapTiles has tiles.
        /// </summary>
        public float[] thresholds;
    }

    /// <summary>
    /// Indexed by episode id minus one, one entry per episode.
    /// </summary>
    public List<ThemeCheckpoint> themeCheckpoints;
	public List<VertexColorer> mapTiles;
    /// <summary>
    /// Blend factor used by UpdateGreyness. At 0 or below the tiles are left alone; at 1 each tile
    /// is set to its threshold.
    /// </summary>
    public float t;

    public void Init()
    {
        InitGhosts();	
		EnableEpisode(DataHolder.Data.GetActiveEpisode().id);
    }

    private void InitGhosts()
    {
        System.Action<GameObject, GameObject> fixPosition = delegate (GameObject go, GameObject pos)
        {
            // Ghosts join their marker's parent, where the episode update looks for them, at the
            // marker's local position.
            go.transform.parent = pos.transform.parent;
            go.transform.localPosition = pos.transform.localPosition;
        };

        System.Action<List<GameObject>, GameObject> createGhost = delegate (List<GameObject> list, GameObject p)
        {
            foreach (var pos in list)
            {
                // Each marker gets its own clone, so a list with three markers produces three
                // ghosts of that colour.
                fixPosition(Instantiate(p) as GameObject, pos);
            }
        };

        createGhost(blue_ghosts_positions, p_blue_ghost);
        createGhost(orange_ghosts_positions, p_orange_ghost);
        createGhost(pink_ghosts_positions, p_pink_ghost);
        createGhost(red_ghosts_positions, p_red_ghost);
    }

    private void UpdateEpisodeObjects()
    {
        System.Action<List<GameObject>, bool> changeGhostState = delegate (List<GameObject> list, bool state)
        {
            foreach (var pos in list)
            {
                // Looks at every sibling under the marker's parent, so ghosts of other colours
                // that share the parent are switched by this call too.
                foreach (Transform t in pos.transform.parent)
                    if (t.tag == "Ghost")
                        t.GetComponent<GhostController>().EnableGhost(state);
            }
        };
        foreach (var item in episodeObjects)
            item.SetActiveRecursively(false);
        episodeObjects[DataHolder.Data.GetActiveEpisode().id - 1].SetActiveRecursively(true);
        // Ghost colours join one per episode: blue from 3, orange from 4, pink from 5, red from 6.
        // In episode 4, only blue and orange are enabled.
        changeGhostState(blue_ghosts_positions, DataHolder.Data.GetActiveEpisode().id >= 3);
        changeGhostState(orange_ghosts_positions, DataHolder.Data.GetActiveEpisode().id >= 4);
        changeGhostState(pink_ghosts_positions, DataHolder.Data.GetActiveEpisode().id >= 5);
        changeGhostState(red_ghosts_positions, DataHolder.Data.GetActiveEpisode().id >= 6);
        var island = DataHolder.Data.islands[DataHolder.Data.GetActiveEpisode().id - 1];
        // Before episode 7, an island whose progress is above 0.99 has its episode object hidden
        // again.
        if (DataHolder.Data.GetActiveEpisode().id < 7 && island.progress > .99f)
            episodeObjects[DataHolder.Data.GetActiveEpisode().id - 1].SetActiveRecursively(false);
    }

    public void EnableEpisode(int epId)
    {
        // The loop below turns every episode object off and activates only epId's. That overrides
        // the active state UpdateEpisodeObjects left, so only its ghost enabling lasts.
        UpdateEpisodeObjects();
        foreach (var ep in episodeObjects)
            ep.SetActiveRecursively(false);
        episodeObjects[epId - 1].SetActiveRecursively(true);
        UpdateGreyness();
        StartCoroutine(GhostsAnimation(epId));
    }

    /// <summary>
    /// Below episode 3 nothing plays. Otherwise, one frame after activation, it plays clip
    /// ghost_(i-2) on children i = epid+2 to 7 of the first episode object. For epid 3 that is
    /// children 5, 6 and 7 with ghost_3, ghost_4 and ghost_5; from epid 6 upward the loop never
    /// runs.
    /// </summary>
    private IEnumerator GhostsAnimation(int epid)
    {
        if (epid < 3)
            yield break;
        yield return null;
        for (int i = epid + 2; i < 8; ++i)
            episodeObjects[0].transform.GetChild(i).animation.Play("ghost_" + (i - 2));
    }

    /// <summary>
    /// Also callable from the component's context menu in the editor. Only the pass whose j equals
    /// the active episode id does any work, and it ends with break.
    /// </summary>
    [ContextMenu("Update")]
    public void UpdateGreyness()
    {
        for (int i = 0; i < mapTiles.Count; ++i)
        {
            for (int j = 1; j <= this.themeCheckpoints.Count; ++j)
            {
                if (i == mapTiles.Count - 1)
                {
                    Debug.LogError("EPISODE COMPLETE. NEED TO MODIFY WINNER POP UP");
                }
                if (DataHolder.Data.GetActiveEpisode().id == j)
                {
                    List<VertexColorer> list = new List<VertexColorer>();

                    foreach (VertexColorer v in mapTiles)
                        list.Add(v);

                    // The sorted copy pairs the i-th tile in ascending InitialY order with
                    // thresholds[i + 1].
                    list.Sort((VertexColorer v1, VertexColorer v2) => { return v1.InitialY.CompareTo(v2.InitialY); });
					Debug.Log (themeCheckpoints [j - 1].thresholds.Length);
                    var threshold = themeCheckpoints[j - 1].thresholds[i + 1];
                    var tileY = list[i].transform.position.y;
                    // With t at 0 or below, continue moves to the next j, which cannot match the
                    // episode again, so the tile keeps its saturation.
                    if (t <= 0)
                        continue;
                    // The result is the smaller of the interpolation and the threshold. For y 2,
                    // threshold 10, t 0.5: 2 + 8 × 0.5 = 6. For t 1 it is 10. For y 12, threshold
                    // 10, t 0.5 the interpolation is 11, which is not below 10, so the result is
                    // 10.
                    if (tileY + (threshold - tileY) * t < threshold)
                        list[i].SetSaturation(tileY + (threshold - tileY) * t);
                    else
                        list[i].SetSaturation(threshold);
                    break;
                }
            }
        }
    }
}
