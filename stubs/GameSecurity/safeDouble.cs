// Stand-in for GameSecurity.safeDouble, the studio's tamper-resistant double (kept obfuscated in
// memory in the original). Here a plain wrapper: it converts to and from double both ways, so
// arithmetic and comparisons work as on double.
namespace GameSecurity
{
    public struct safeDouble
    {
        double m_Value;

        public safeDouble(double value)
        {
            m_Value = value;
        }

        public static implicit operator safeDouble(double value)
        {
            return new safeDouble(value);
        }

        public static implicit operator double(safeDouble value)
        {
            return value.m_Value;
        }

        public static safeDouble operator ++(safeDouble value)
        {
            return new safeDouble(value.m_Value + 1);
        }

        public static safeDouble operator --(safeDouble value)
        {
            return new safeDouble(value.m_Value - 1);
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
