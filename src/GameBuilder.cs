/*
 * Holds the settings for starting a match. The fluent setters each assign one field and return the
 * same instance so they can be chained. ToString writes eight comma-separated fields in a fixed
 * order, and Build parses them back in that same order.
 */
using System;

public class GameBuilder{
    
    public const int Quick = 1;
    public const int Stage = 2;

    public int extraNumber = 0;
    public int order = 0;

    /// <summary>
    /// Stays -1 until PlayMode is called.
    /// </summary>
    public int playmode = -1;
    public int gametype;

    public string name1 = " ";
    public string name2 = " ";

    public int aiCount = 1;

    public bool isTournament = false;

    public GameBuilder( int gametype, int aiCount)
    {
        this.gametype = gametype;
        this.aiCount = aiCount;
    }

    public GameBuilder PlayMode( int mode) {
        this.playmode = mode;
        return this;
    }

    public GameBuilder ExtraNumber( int num) {
        extraNumber = num;
        return this;
    }
    public GameBuilder OrderNumber(int order) {
        this.order = order;
        return this; 
    }


    public GameBuilder PlayersName(string name1, string name2) {
        this.name1 = name1;
        this.name2 = name2;
        return this; 
    }

    public GameBuilder Tournament( bool flag) {
        this.isTournament = flag;
        return this; 
    }

    /// <summary>
    /// For playmode 2, extra 0, order 3, gametype 1, names A and B, one AI and no tournament, this
    /// gives "2,0,3,1,A,B,1,False". Names must not contain commas, or Build reads every later field
    /// from the wrong place.
    /// </summary>
    public override String ToString()
    {
        return playmode.ToString() + "," + extraNumber + "," + order + "," + gametype + "," + name1 + "," + name2 + "," + aiCount + "," + isTournament;
    }

    /// <summary>
    /// Throws if there are fewer than eight fields or a numeric or bool field does not parse;
    /// bool.Parse accepts the "False" or "True" that ToString writes.
    /// </summary>
    internal static GameBuilder Build(String p)
    {
        String[] fields = p.Split(',');
        int playmode = int.Parse(fields[0]);
        int extraNumber = int.Parse(fields[1]);
        int order = int.Parse(fields[2]);
        int gametype = int.Parse(fields[3]);
        String name1 = fields[4];
        String name2 = fields[5];
        int aiCount = int.Parse(fields[6]);
        bool isTournament = bool.Parse(fields[7]);

        return new GameBuilder( gametype, aiCount).PlayMode(playmode).ExtraNumber(extraNumber).OrderNumber(order).PlayersName(name1, name2).Tournament(isTournament);
    }
}
