/// <summary>
/// OtherSkillForm's skill 1, used the same way as the friend skill.
/// </summary>
public class GuildSkill : FriendSkill
{
    protected override int Number
    {
        get { return 1; }
    }
}
