/// <summary>
/// Fields of an owned equipment entry, as read with EquipmentFrom.GetEMHave.
/// </summary>
public enum EquipmentHave
{
    name = 0,
    key = 1,
    level = 2,
    grade = 3,
}
