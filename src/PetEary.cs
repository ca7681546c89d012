using DarkTonic.MasterAudio;

/// <summary>
/// Shows a pet's strengthening: the level-up effect on the pet when it is on the field, and a
/// notice with the pet's number and its strengthen count.
/// </summary>
public class PetEary
{
    public static void ShowEnhancement(int i_Pet)
    {
        PetAbility _pet = PxTapGameControl.instance.m_Pet[i_Pet];
        if (_pet.gameObject.activeSelf)
            _pet.PetLevelUP();
        MasterAudio.PlaySoundAndForget("Get");
        TextEffect.Notice(TextLocalization.Language.text("PetRandomUP") + " No." + (i_Pet + 1) + " +" + PetForm.instance.GetStrengthenCount(i_Pet));
    }
}
