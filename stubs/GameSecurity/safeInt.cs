// Stand-in for GameSecurity.safeInt, the studio's tamper-resistant int (kept obfuscated in memory in
// the original). Here a plain wrapper: it converts to and from int both ways, so arithmetic and
// comparisons work as on int.
namespace GameSecurity
{
    public struct safeInt
    {
        int m_Value;

        public safeInt(int value)
        {
            m_Value = value;
        }

        public static implicit operator safeInt(int value)
        {
            return new safeInt(value);
        }

        public static implicit operator int(safeInt value)
        {
            return value.m_Value;
        }

        public static safeInt operator ++(safeInt value)
        {
            return new safeInt(value.m_Value + 1);
        }

        public static safeInt operator --(safeInt value)
        {
            return new safeInt(value.m_Value - 1);
        }

        public override string ToString()
        {
            return m_Value.ToString();
        }

        public string ToString(string format)
        {
            return m_Value.ToString(format);
        }
    }
}
