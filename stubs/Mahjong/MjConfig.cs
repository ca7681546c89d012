// Stand-in for the mahjong game's MjConfig. Its stage table is not part of this project, so no
// stage has a known point value (0).
public class MjConfig
{
    public static int PointValue(int stage)
    {
        return 0;
    }
}
