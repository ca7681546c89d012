using System;

/// <summary>
/// Big numbers as short text: below 1000 the whole number, above it the number in the largest
/// unit it reaches, with two decimals at most: K, M, B, T, then aa, ab ... az, ba ... (each unit
/// 1000 times the one before), e.g. 1234567 as "1.23M".
/// </summary>
public class ACValue
{
    public static readonly ACValue instance = new ACValue();

    static readonly string[] m_Units = { "", "K", "M", "B", "T" };

    public string SetString(double value)
    {
        if (value < 1000)
        {
            return Math.Floor(value).ToString("0");
        }
        int unit = (int)Math.Floor(Math.Log10(value) / 3);
        double shown = Math.Floor(value / Math.Pow(1000, unit) * 100) / 100;
        if (shown >= 1000)
        {
            unit++;
            shown /= 1000;
        }
        return shown.ToString("0.##") + UnitName(unit);
    }

    static string UnitName(int unit)
    {
        if (unit < m_Units.Length)
        {
            return m_Units[unit];
        }
        int n = unit - m_Units.Length;
        return "" + (char)('a' + n / 26) + (char)('a' + n % 26);
    }
}
