// Stand-in for the Android Native kit's leaderboard score variant: one score and rank for a collection and time span.
public class LeaderBoardScoreVariant
{
    public int score;
    public int rank;
    public GPCollectionType collection;
    public GPBoardTimeSpan timeSpan;
}
