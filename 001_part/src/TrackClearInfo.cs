/*
 * Keeps one track's best results (best rank, two achievement flags and lap times) and merges each
 * new run into them through SetInfo, which returns the trophies gained. Star score is derived from
 * rank and achievements. SetInfo and GetLastStarScore snapshot it in _lastStarScore so callers can
 * compare scores before and after a run. Read and Write must keep the same field order, with lap
 * times stored as doubles.
 */
using System.IO;
public class TrackClearInfo
{
    public int trackUID;
    public int rank;
    public bool achievement1;
    public bool achievement2;
    public float bestLapTime;
	public float lastLapTime;
    private bool _isNewRecord;

    private int _lastStarScore;
    public TrackClearInfo()
    {
        Init();
    }
    //未初期化として利用する#
    public void Init()
    {
        trackUID = 0;
        // Rank 1000 and lap time 99999 mark a track not yet cleared, and SetInfo compares against
        // both.
        rank = 1000;
        achievement1 = false;
        achievement2 = false;
        bestLapTime = 99999f;
	    lastLapTime = 99999f;
        IsNewRank = false;
        IsNewStarScore = false;
        IsNewRecord = false;
        _lastStarScore = 0;
    }
    public bool IsNewRank { get; private set; }
    public bool IsNewStarScore { get; private set; }
    public bool IsNewRecord
    {
        get
        {
            //1回参照したらfalseに戻す
            bool _ret = _isNewRecord;
            _isNewRecord = false;
            return _ret;
        }
        private set { _isNewRecord = value; }
    }
    //スター数を算出する#
    public int GetStarScore()
    {
        int ret = 0;
        //rankによる得点#
        switch (rank)
        {
            case 1:
                ret = 3;
                break;
            case 2:
                ret = 2;
                break;
            case 3:
                ret = 1;
                break;
            default:
                break;
        }
        if (achievement1)
        {
            ret++;
        }
        if (achievement2)
        {
            ret++;
        }
        return ret;
    }
    public int GetLastStarScore()
    {
        // Returns the earlier snapshot and refreshes it, so a second call right after returns the
        // current score.
        int ret = _lastStarScore;
        _lastStarScore = GetStarScore();
        return ret;
    }

    //トロフィー数を算出し返却する
    public int SetInfo(int _rank, bool _achievement1, bool _achievement2, float _lapTime)
    {
        if (_rank < 1) { _rank = 1; }
        int ret = 0;
        IsNewRank = false;
        IsNewStarScore = false;
        // The snapshot is taken before merging so the check at the end can detect a higher star
        // score.
        _lastStarScore = GetStarScore();
        if (_rank < rank)
        {
            IsNewRank = true;
            if (_rank <= 3)
            {
                // The rank's trophies (4 - rank) less those held before: a first clear from 1000
                // at rank 2 gives 4 - 2 = 2, from 2nd to 1st gives 2 - 1 = 1.
                ret = System.Math.Min(4, rank) - _rank;
            }
        }
        rank = System.Math.Min(rank, _rank);
        if (rank < 1) { rank = 1; }
        if (!achievement1 && _achievement1)
        {
            ret++;
        }
        if (!achievement2 && _achievement2)
        {
            ret++;
        }
        achievement1 = achievement1 || _achievement1;
        achievement2 = achievement2 || _achievement2;
        if (bestLapTime > _lapTime)
        {
            // lastLapTime holds the previous best, not the latest run's time. A first clear
            // replaces the 99999 marker without flagging a new record.
            lastLapTime = bestLapTime;
            bestLapTime = _lapTime;
            if (lastLapTime != 99999f)
            {
                IsNewRecord = true;
            }
        }
        if (_lastStarScore < GetStarScore())
        {
            IsNewStarScore = true;
        }
        return ret;
    }
    //IOを担当!
    public static TrackClearInfo Read(BinaryReader br)
    {
        TrackClearInfo ret = new TrackClearInfo();
        ret.trackUID = br.ReadInt32();
        ret.rank = br.ReadInt32();
        if (ret.rank < 1) { ret.rank = 1; }
        ret.achievement1 = br.ReadBoolean();
        ret.achievement2 = br.ReadBoolean();
        ret.bestLapTime = (float)br.ReadDouble();
        ret.lastLapTime = (float)br.ReadDouble();
        // Seeding the snapshot on load keeps GetLastStarScore from reporting loaded stars as newly
        // gained.
        ret._lastStarScore = ret.GetStarScore();
        return ret;
    }


    public void Write(BinaryWriter bw)
    {
        bw.Write(trackUID);
        bw.Write(rank);
        bw.Write(achievement1);
        bw.Write(achievement2);
        bw.Write((double)bestLapTime);
	    bw.Write((double)lastLapTime);
    }
}
