/// <summary>
/// Kinds of points the equipment tiers give, as EquipmentLevelUP.OpenUI takes them.
/// </summary>
public enum SetPoints
{
    AbstatePoints = 0,
    Skills = 1,
    EMPoints = 2,
}
