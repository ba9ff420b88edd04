/*
 * Builds a random track for each level from segment definitions read from a JSON resource.
 * LoadFrom must run first: it deserializes PartData, gets each segment's prefab from TdTrack and
 * indexes the segments by name. SetLevel shuffles the segments allowed at the level and hands them
 * to SubsetSum. SubsetSum picks a fixed number of segments, then swaps some until their difficulty
 * total is close to the level's target. NextPart then walks through that list one prefab at a
 * time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class TdPartData {
    /// <summary>
    /// Dictionary.Add throws on a repeated key, so every segment name in the data must be
    /// different.
    /// </summary>
    private static Dictionary<string, SegmentParams> _parts = new Dictionary<string, SegmentParams>();
    private static GameObject _paddingPrefab;
    private static PartData _partData;
    private static SegmentParams _padding;

    private static SegmentParams _lastPart = null;
    private static SegmentParams _nextPart = null;
    private static int _level = 0;
    /// <summary>
    /// Cursor into _trackPool that NextPart advances; _nextPart holds the entry at the cursor.
    /// </summary>
    private static int _current = 0;

    private static List<SegmentParams>            _selection;
    private static List<SegmentParams>            _trackPool;
    /// <summary>
    /// SetLevel creates this list fresh and SubsetSum adds exactly one list to it, so _solutions[0]
    /// is that level's track.
    /// </summary>
    private static List<List<SegmentParams>>      _solutions;

    public static void SetLevel( int level ){
        // Per-level arrays are read at _level - 1, so callers must pass at least 1; a level of 0
        // would read index -1.
        _level = Mathf.Clamp(level, 0, 15);
        _current = 0;
        _lastPart = null;
        Debug.Log( _level );
        int targetSum   = _partData.difficulty[_level - 1];
        int arrayAmount = _partData.trackSections[_level - 1];

        _selection = new List<SegmentParams>();
        _trackPool = new List<SegmentParams>();
        _solutions = new List<List<SegmentParams>>();

        SegmentParams bufferStart = _partData.segments[0]; // Easy start point.

        for (int i = 0; i < _partData.segments.Length; i++) {
            SegmentParams seg = _partData.segments[i];
            if (seg.difficulty <= _partData.maxDifficulty[_level-1]) {
                _selection.Add(seg);
            }

            // If several segments have difficulty 11, the last one wins; with none, the first
            // segment is used.
            if (seg.difficulty == 11) // The Buffer Starter
            {
                bufferStart = seg;
            }
        }

        List<SegmentParams> noOrder = new List<SegmentParams>();


        // Drawing at random without replacement empties _selection and leaves noOrder holding a
        // random order of the allowed segments.
        while (_selection.Count != 0)
        {
            int i = UnityEngine.Random.Range(0, _selection.Count);
            noOrder.Add(_selection[i]);
            _selection.RemoveAt(i);
        }


        SubsetSum(noOrder.ToArray(), arrayAmount, targetSum, new List<SegmentParams>(), bufferStart);

        _trackPool = _solutions[0];

        _nextPart = _trackPool[_current];
    }

    /// <summary>
    /// Fills sectionAmount slots, then makes up to 20 swaps until the total is within target ± 2.
    /// The loop runs while sum ≤ target - 3 or sum ≥ target + 3. For a target of 20, totals from 18
    /// to 22 are accepted.
    /// </summary>
    private static void SubsetSum(SegmentParams[] arr, int sectionAmount, int targetSum, List<SegmentParams> subsetSum, SegmentParams bufferStart) {

        for (int i = 0; i < sectionAmount; i++) {
            // With both bounds at -1, only repeats are avoided; a repeat can still get through
            // once the 20 redraws run out.
            SegmentParams nextSeg = AddNonRepeatSeg(arr, subsetSum, -1, -1);
            subsetSum.Add(nextSeg);
        }

        int sum = 0;
        for(int i=0; i < subsetSum.Count; i++) {
            sum += subsetSum[i].difficulty;
        }

        int maxLoops = 20;

        while ((sum <= (targetSum - 3)|| sum >= (targetSum + 3)) && maxLoops > 0) {
            maxLoops--;

            // When the total is too low, the easiest slot is found; when it is too high, the
            // hardest. Ties keep the earliest index because the comparisons are strict.
            int pickedDifficulty = subsetSum[0].difficulty;
            int tempPicked = 0;

            bool usingLessThan = false;
            if (sum <= targetSum - 3) {
                usingLessThan = false;
            }
            else {
                usingLessThan = true;
            }


            for (int i = 1; i < subsetSum.Count; i++) {
                if (usingLessThan) {
                    if (subsetSum[i].difficulty > pickedDifficulty) {
                        pickedDifficulty = subsetSum[i].difficulty;
                        tempPicked = i;
                    }
                }
                else {
                    if (subsetSum[i].difficulty < pickedDifficulty) {
                        pickedDifficulty = subsetSum[i].difficulty;
                        tempPicked = i;
                    }
                }

            }

            sum -= pickedDifficulty;

            SegmentParams nextPick;

            // If the total is too low, the new pick must be strictly harder than the removed one;
            // if too high, strictly easier. For example, with target 20 and slots 3, 5, 7, the sum
            // 15 drops the 3, and a replacement of 6 lands on 18.
            if (usingLessThan) {
                nextPick = AddNonRepeatSeg(arr, subsetSum, -1, pickedDifficulty);
            }
            else {
                nextPick = AddNonRepeatSeg(arr, subsetSum, pickedDifficulty, -1);
            }


            subsetSum[tempPicked] = nextPick;
            sum += nextPick.difficulty;
        }

        // This replacement comes after balancing, so the final total can end up outside the target
        // range.
        if (_level >= 2 && bufferStart != null) {
            subsetSum[0] = bufferStart;
        }

        int numEndTrackSegments = subsetSum.Count;

        // The last three slots may not be Springboard. Random redraws ignore repeats and
        // difficulty, and after 20 failed tries bufferStart is used. This needs at least three
        // sections.
        for (int i = 1; i < 4; i++) {
            int loopQuickKill = 0;
            while (subsetSum[numEndTrackSegments - i].name == "Springboard" && loopQuickKill < 20) {
                loopQuickKill++;
                subsetSum[numEndTrackSegments - i] = arr[UnityEngine.Random.Range(0, arr.Length)];
            }
            if (subsetSum[numEndTrackSegments - i].name == "Springboard") {
                subsetSum[numEndTrackSegments - i] = bufferStart;
            }
        }

        _solutions.Add(subsetSum);
    }

    /// <summary>
    /// Draws up to 21 times and returns the last draw even if it still breaks a rule. Segments are
    /// compared by reference. The minimum is checked before the maximum, so if both were set only
    /// the minimum would apply.
    /// </summary>
    private static SegmentParams AddNonRepeatSeg(SegmentParams[] arrPassed, List<SegmentParams> subsetSumCurrent, int minDifficult, int maxDifficulty) {

        // Range with an int excludes its upper bound, so Length lets the final array entry be picked.
        SegmentParams toAdd = arrPassed[UnityEngine.Random.Range(0, arrPassed.Length)];
        bool loopAgain = true;

        int maxNoRepeatLoops = 20;

        while (loopAgain && maxNoRepeatLoops > 0) {
            maxNoRepeatLoops--;

            bool loopContinue = false;

            for (int i = 0; i < subsetSumCurrent.Count; i++) {
                if (subsetSumCurrent[i] == toAdd)
                    loopContinue = true;
            }

            if (!loopContinue) {
                loopAgain = false;
                if (minDifficult != -1) {
                    if (toAdd.difficulty <= minDifficult) {
                        loopAgain = true;
                    }
                }
                else if (maxDifficulty != -1) {
                    if (toAdd.difficulty >= maxDifficulty) {
                        loopAgain = true;
                    }
                }
            }
            else {
                loopAgain = true;
            }

            if (loopAgain) {
                toAdd = arrPassed[UnityEngine.Random.Range(0, arrPassed.Length)];
            }
        }

        return toAdd;
    }

    public static int TrackLength{
        get{
            return _trackPool.Count;
        }
    }

    /// <summary>
    /// Returns the part at the cursor, then advances. Past the end, _nextPart is not updated, so a
    /// pool of 3 yields parts 0, 1, 2, 2, 2 and so on.
    /// </summary>
    public static GameObject NextPart()
    {
        _lastPart = _nextPart;

        _current ++;

        if ( _current < _trackPool.Count )
        {
            _nextPart = _trackPool[_current];
        }
        return _lastPart._prefab;
    }

    public static GameObject PaddingPrefab
    {
        get{
            return _paddingPrefab;
        }
    }

    public static string HoopLocation{
        get{
            // The level is capped at the array length; with 5 entries, level 8 reads index 4. Each
            // read makes a new random choice.
            int level = (_level > _partData.hoopLocations.Length ? _partData.hoopLocations.Length : _level) - 1;
            
            return ArrayExt.GetRandom<string>(_partData.hoopLocations[level]);
        }
    }
    
    public static string BlockerPattern{
        get{
            // Uses the same capping as HoopLocation and also makes a new random choice on each
            // read.
            int level = (_level > _partData.blockerPatterns.Length ? _partData.blockerPatterns.Length : _level) - 1;
            
            return ArrayExt.GetRandom<string>(_partData.blockerPatterns[level]);
        }
    }
    
    public static int ShotTime
    {
        get
        {
            // Not capped like the hoop and blocker lookups, so shotTime needs an entry for every
            // level in use.
            return _partData.shotTime[_level - 1];
        }
    }

    public static int LastShotTime
    {
        get
        {
            return _partData.lastShotTime[_level - 1];
        }
    }
    
    /// <summary>
    /// The JSON reader fills name, difficulty and turnAmount; LoadFrom sets _prefab afterwards.
    /// </summary>
    private class SegmentParams {
        public string           name;
        public int              difficulty;
        public float            turnAmount;
        public GameObject       _prefab;
    }

    /// <summary>
    /// Each per-level array is read at level - 1.
    /// </summary>
    private class PartData {
        public SegmentParams[]  segments;

        public string           paddingSegment;
        
        public string[][]         hoopLocations;
        public string[][]         blockerPatterns;
        public int[]            maxDifficulty;
        public int[]            difficulty;
        public int[]            trackSections;

        public int[]            shotTime;
        public int[]            lastShotTime;
    }

    public static bool LoadFrom( string resource ) {
        // Returns false if the resource is missing or does not deserialize. Previously loaded data
        // stays in place only when the asset is missing.
        TextAsset asset   = Resources.Load(resource)   as TextAsset;

        if ( asset == null ) {
            Debug.LogError( "TdPartData: " +resource + " does not exist!" );
            return false;
        }

        _partData = JsonFx.Json.JsonReader.Deserialize<PartData>(asset.text);

        if ( _partData == null ){
            Debug.LogError( "TdPartData: " + resource + " is not a valid level!" );
            return false;
        }

        _parts.Clear();
        for (var i = 0; i < _partData.segments.Length; i++) {
            SegmentParams segment = _partData.segments[i];

            if ( _partData.paddingSegment == segment.name ) {
                _padding = segment;
            }

            segment._prefab = TdTrack.GetPrefab(segment.name);
            _parts.Add( segment.name, segment );
        }

        // paddingSegment must match a segment name; otherwise this indexer throws
        // KeyNotFoundException.
        _paddingPrefab = _parts[_partData.paddingSegment]._prefab;

        return true;
    }
}
