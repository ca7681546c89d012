// Stand-in for the mahjong game's GameMode (the match kinds the Mj screens choose).
public enum GameMode
{
    SingleMatch,
    CustomMatch
}
