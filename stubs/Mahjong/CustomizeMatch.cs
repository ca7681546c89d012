// Stand-in for the mahjong game's CustomizeMatch: the custom-match mode the room list sets.
public class CustomizeMatch
{
    public static int Mode;
}
