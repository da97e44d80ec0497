/*
 * Holds one leaderboard's id, name and a list of score variants, each keyed by a collection type
 * and time span. The lookups scan the list in order and answer from the first variant whose pair
 * matches.
 */
using System.Collections.Generic;

using UnityEngine;
using UnionAssets.FLE;

public class GPLeaderBoard  {

    private string _id;
    private string _name;

    private List<LeaderBoardScoreVariant> _scores = new List<LeaderBoardScoreVariant>();

    public GPLeaderBoard(string lId, string lName) {
        _id = lId;
        _name = lName;
    }

    /// <summary>
    /// Appends without checking for an existing variant with the same pair, so a later duplicate is
    /// shadowed by the earlier one in every lookup below.
    /// </summary>
    public void addScoreVarian(LeaderBoardScoreVariant varian) {
        _scores.Add(varian);
    }

    public int GetScore(GPCollectionType collection, GPBoardTimeSpan timeSpan) {
        foreach(LeaderBoardScoreVariant varian in _scores) {
            if (varian.collection == collection && varian.timeSpan == timeSpan) {
                return varian.score;
            }
        }

        // -1 means no variant matches the collection and time span.
        return -1;
    }

    public int GetRank(GPCollectionType collection, GPBoardTimeSpan timeSpan) {
        foreach(LeaderBoardScoreVariant varian in _scores) {
            if (varian.collection == collection && varian.timeSpan == timeSpan) {
                return varian.rank;
            }
        }
        
        return -1;
    }

    public LeaderBoardScoreVariant GetVariant(GPCollectionType collection, GPBoardTimeSpan timeSpan) {
        foreach(LeaderBoardScoreVariant varian in _scores) {
            if (varian.collection == collection && varian.timeSpan == timeSpan) {
                return varian;
            }
        }

        // Callers must handle null when the pair is absent.
        return null;
    } 


    public string id {
        get {
            return _id;
        }
    }

    public string name {
        get {
            return _name;
        }
    }

    //--------------------------------------
    // GET / SET
    //--------------------------------------
    
    public List<LeaderBoardScoreVariant> scores {
        // Returns the live list, so changes made through it affect the lookups.
        get {
            return _scores;
        }
    }

}
