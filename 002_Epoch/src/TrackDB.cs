/*
 * Asset of track objects. Init drops missing entries, has each TrackObj build its per-level
 * tables, and exposes the tracks both as an array and by scene name, keeping the first track for
 * each name.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrackDB : ScriptableObject {


    [System.Serializable]
    public class AllTracks {
        public List<TrackObj> tracks = new List<TrackObj>();
    };

    public AllTracks allTracks = new AllTracks();

    [System.NonSerialized]
    public Track[] tracks = new Track[0];

    [System.NonSerialized]
    public Dictionary<string, Track> tracksByName = new Dictionary<string, Track>();
    
    public void Init() {
        RemoveNullObjects();
        tracks = new Track[allTracks.tracks.Count];
        var i = 0;
        for (int j = 0; j < allTracks.tracks.Count; j++) {
            var trackObj = allTracks.tracks[j];
            // Must run before the track is handed out, since it fills the timer and AI-count
            // lookups keyed by vehicle level.
            trackObj.Init();
            tracks[i++] = trackObj.m_track;
            if (!tracksByName.ContainsKey(trackObj.m_track.sceneName)) {
                tracksByName.Add(trackObj.m_track.sceneName, trackObj.m_track);
            }
        }

    }

    public int TrackCount {
        get {
            return tracks.Length;
        }
    }

    void RemoveNullObjects() {
        var list = new List<TrackObj>();
        // list is the serialized list itself, so removals happen in place; walking from the end
        // keeps RemoveAt from shifting entries not yet checked.
        list = allTracks.tracks;
        for (int i = allTracks.tracks.Count - 1; i >= 0; i--) {
            var trackObj = allTracks.tracks[i];
            if (!trackObj) {
                list.RemoveAt(i);
            }
        }
        allTracks.tracks = new List<TrackObj>(list);
    }

    void SaveAsset() {
    }
}
