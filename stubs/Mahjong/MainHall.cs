// Stand-in for the mahjong game's MainHall: the match settings the Mj screens set before handing
// on to MjGameControl, kept for it to read.
public class MainHall
{
    public static int godMode;
    public static int extraStage;
    public static int eStageDiff;
    public static string xUp;
    public static string cUp;
    public static bool MjTitleUIPlus;
}
