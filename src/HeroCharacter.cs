using DarkTonic.MasterAudio;

/// <summary>
/// Unlocking of the heroes that the game gives for progress.
/// </summary>
public class HeroCharacter
{
    /// <summary>
    /// Makes the hero owned and announces it; the hero list shows it unlocked from then on.
    /// </summary>
    public static void EarnHero(int i_Hero)
    {
        PXSave.instance.Heros[i_Hero] = true;
        MasterAudio.PlaySoundAndForget("Get");
        TextEffect.Notice(TextLocalization.Language.text("earn") + " " + TextLocalization.Language.text("heroName" + i_Hero));
    }
}
