// Stand-in for the SimpleJSON library (namespace SimpleJSON): JSONNode, JSONClass, JSONArray, JSONData.
// A real JSON parser (JSONNode.Parse) and writer (ToString), with the node semantics the callers use:
// a missing key reads as a node that == null and == "", and As* setters or assignments through it
// create the key. String implicit conversions both ways; As* read and write numbers and booleans.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
    public class JSONNode
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public virtual JSONNode this[string aKey] { get { return new JSONLazyCreator(null, aKey); } set { } }
        public virtual JSONNode this[int aIndex] { get { return new JSONLazyCreator(null, null); } set { } }
        public virtual int Count { get { return 0; } }
        public virtual string Value { get { return ""; } set { } }

        // Stores a value given as text: quoted (a string) or raw (a number or boolean).
        protected virtual void SetData(string aText, bool aQuoted) { }

        /// <summary>
        /// Reads through AsDouble and truncates, so "2.7" gives 2 in this stub. SimpleJSON's int
        /// parse gives 0 for text that isn't a whole number.
        /// </summary>
        public int AsInt
        {
            get { return (int)AsDouble; }
            set { SetData(value.ToString(Inv), false); }
        }

        public float AsFloat
        {
            get { return (float)AsDouble; }
            set { SetData(value.ToString("R", Inv), float.IsNaN(value) || float.IsInfinity(value)); }
        }

        public double AsDouble
        {
            get
            {
                double v;
                return double.TryParse(Value, NumberStyles.Float, Inv, out v) ? v : 0;
            }
            set { SetData(value.ToString("R", Inv), double.IsNaN(value) || double.IsInfinity(value)); }
        }

        /// <summary>
        /// Text that is neither true nor false is read here as a number, so "0" or "abc" gives
        /// false. SimpleJSON instead gives true for any non-empty text.
        /// </summary>
        public bool AsBool
        {
            get
            {
                bool v;
                return bool.TryParse(Value, out v) ? v : AsDouble != 0;
            }
            set { SetData(value ? "true" : "false", false); }
        }

        public JSONArray AsArray { get { return this as JSONArray; } }
        public JSONClass AsObject { get { return this as JSONClass; } }

        // True for a node that stands for nothing: a missing key or a JSON null.
        internal virtual bool IsMissing { get { return false; } }

        public static implicit operator JSONNode(string s)
        {
            return new JSONData(s, true);
        }

        public static implicit operator string(JSONNode d)
        {
            return d == null ? null : d.Value;
        }

        public static bool operator ==(JSONNode a, object b)
        {
            if ((object)a == null || a.IsMissing)
                return b == null || ((object)a != null && "".Equals(b)) || (b is JSONNode && ((JSONNode)b).IsMissing);
            if (b is string)
                return a is JSONData && a.Value == (string)b;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == obj;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            Write(sb);
            return sb.ToString();
        }

        internal virtual void Write(StringBuilder sb) { }

        internal static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }

        /// <summary>
        /// Reads JSON text. Empty or blank text gives null; malformed text throws FormatException.
        /// </summary>
        public static JSONNode Parse(string aJSON)
        {
            if (aJSON == null || aJSON.Trim().Length == 0)
                return null;
            int i = 0;
            JSONNode node = ParseValue(aJSON, ref i);
            SkipSpace(aJSON, ref i);
            if (i < aJSON.Length)
                throw new FormatException("JSON: unexpected text at " + i);
            return node;
        }

        static void SkipSpace(string s, ref int i)
        {
            while (i < s.Length && char.IsWhiteSpace(s[i]))
                i++;
        }

        static void Expect(string s, ref int i, char c)
        {
            SkipSpace(s, ref i);
            if (i >= s.Length || s[i] != c)
                throw new FormatException("JSON: expected '" + c + "' at " + i);
            i++;
        }

        static JSONNode ParseValue(string s, ref int i)
        {
            SkipSpace(s, ref i);
            if (i >= s.Length)
                throw new FormatException("JSON: unexpected end");
            char c = s[i];
            if (c == '{')
            {
                JSONClass obj = new JSONClass();
                i++;
                SkipSpace(s, ref i);
                if (i < s.Length && s[i] == '}') { i++; return obj; }
                while (true)
                {
                    SkipSpace(s, ref i);
                    if (i >= s.Length || s[i] != '"')
                        throw new FormatException("JSON: expected a key at " + i);
                    string key = ParseString(s, ref i);
                    Expect(s, ref i, ':');
                    obj[key] = ParseValue(s, ref i);
                    SkipSpace(s, ref i);
                    if (i < s.Length && s[i] == ',') { i++; continue; }
                    Expect(s, ref i, '}');
                    return obj;
                }
            }
            if (c == '[')
            {
                JSONArray arr = new JSONArray();
                i++;
                SkipSpace(s, ref i);
                if (i < s.Length && s[i] == ']') { i++; return arr; }
                while (true)
                {
                    arr.Add(ParseValue(s, ref i));
                    SkipSpace(s, ref i);
                    if (i < s.Length && s[i] == ',') { i++; continue; }
                    Expect(s, ref i, ']');
                    return arr;
                }
            }
            if (c == '"')
                return new JSONData(ParseString(s, ref i), true);

            int start = i;
            while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '-' || s[i] == '+' || s[i] == '.'))
                i++;
            string token = s.Substring(start, i - start);
            double number;
            if (token == "true" || token == "false" || token == "null"
                || (token.Length > 0 && (token[0] == '-' || char.IsDigit(token[0]))
                    && double.TryParse(token, NumberStyles.Float, Inv, out number)))
                return new JSONData(token, false);
            throw new FormatException("JSON: unexpected text at " + start);
        }

        static string ParseString(string s, ref int i)
        {
            StringBuilder sb = new StringBuilder();
            i++;
            while (true)
            {
                if (i >= s.Length)
                    throw new FormatException("JSON: unterminated string");
                char c = s[i++];
                if (c == '"')
                    return sb.ToString();
                if (c != '\\')
                {
                    sb.Append(c);
                    continue;
                }
                if (i >= s.Length)
                    throw new FormatException("JSON: unterminated string");
                char e = s[i++];
                switch (e)
                {
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'u':
                        if (i + 4 > s.Length)
                            throw new FormatException("JSON: bad escape at " + i);
                        sb.Append((char)int.Parse(s.Substring(i, 4), NumberStyles.HexNumber, Inv));
                        i += 4;
                        break;
                    default: sb.Append(e); break;
                }
            }
        }
    }

    /// <summary>
    /// A JSON object. Keys keep their insertion order, so getKeyAt(i) and this[i] agree.
    /// </summary>
    public class JSONClass : JSONNode, IEnumerable<KeyValuePair<string, JSONNode>>
    {
        readonly Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();
        readonly List<string> m_Keys = new List<string>();

        public override JSONNode this[string aKey]
        {
            get
            {
                JSONNode node;
                return m_Dict.TryGetValue(aKey, out node) ? node : new JSONLazyCreator(this, aKey);
            }
            set
            {
                if (!m_Dict.ContainsKey(aKey))
                    m_Keys.Add(aKey);
                m_Dict[aKey] = value;
            }
        }

        /// <summary>
        /// Only the getter is overridden, so assigning through an index falls to the base's empty
        /// setter and does nothing in this stub. SimpleJSON's JSONClass replaces the value at that
        /// position.
        /// </summary>
        public override JSONNode this[int aIndex]
        {
            get { return aIndex >= 0 && aIndex < m_Keys.Count ? m_Dict[m_Keys[aIndex]] : new JSONLazyCreator(null, null); }
        }

        public override int Count { get { return m_Keys.Count; } }

        public string getKeyAt(int aIndex)
        {
            return m_Keys[aIndex];
        }

        public JSONNode Remove(string aKey)
        {
            JSONNode node;
            if (!m_Dict.TryGetValue(aKey, out node))
                return null;
            m_Dict.Remove(aKey);
            m_Keys.Remove(aKey);
            return node;
        }

        public IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator()
        {
            foreach (string key in m_Keys.ToArray())
                yield return new KeyValuePair<string, JSONNode>(key, m_Dict[key]);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal override void Write(StringBuilder sb)
        {
            sb.Append('{');
            for (int i = 0; i < m_Keys.Count; i++)
            {
                if (i > 0) sb.Append(',');
                WriteString(sb, m_Keys[i]);
                sb.Append(':');
                m_Dict[m_Keys[i]].Write(sb);
            }
            sb.Append('}');
        }
    }

    /// <summary>
    /// A JSON array.
    /// </summary>
    public class JSONArray : JSONNode, IEnumerable<JSONNode>
    {
        readonly List<JSONNode> m_List = new List<JSONNode>();

        public override JSONNode this[int aIndex]
        {
            get { return aIndex >= 0 && aIndex < m_List.Count ? m_List[aIndex] : new JSONLazyCreator(null, null); }
            set
            {
                if (aIndex >= 0 && aIndex < m_List.Count) m_List[aIndex] = value;
                else m_List.Add(value);
            }
        }

        public override int Count { get { return m_List.Count; } }

        public void Add(JSONNode aItem)
        {
            m_List.Add(aItem);
        }

        public void RemoveAt(int aIndex)
        {
            m_List.RemoveAt(aIndex);
        }

        public IEnumerator<JSONNode> GetEnumerator()
        {
            return new List<JSONNode>(m_List).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal override void Write(StringBuilder sb)
        {
            sb.Append('[');
            for (int i = 0; i < m_List.Count; i++)
            {
                if (i > 0) sb.Append(',');
                m_List[i].Write(sb);
            }
            sb.Append(']');
        }
    }

    /// <summary>
    /// A string, number, boolean or null value. Numbers and booleans keep their text and are
    /// written without quotes.
    /// </summary>
    public class JSONData : JSONNode
    {
        string m_Data;
        bool m_Quoted;

        public JSONData(string aData) : this(aData, true) { }

        internal JSONData(string aData, bool aQuoted)
        {
            m_Data = aData ?? "";
            m_Quoted = aQuoted;
        }

        public override string Value
        {
            get { return m_Data; }
            set { SetData(value, true); }
        }

        protected override void SetData(string aText, bool aQuoted)
        {
            m_Data = aText ?? "";
            m_Quoted = aQuoted;
        }

        internal override bool IsMissing { get { return !m_Quoted && m_Data == "null"; } }

        internal override void Write(StringBuilder sb)
        {
            if (m_Quoted) WriteString(sb, m_Data);
            else sb.Append(m_Data);
        }
    }

    /// <summary>
    /// What indexing a missing key gives: it reads as null and empty, and writing to it (an As*
    /// setter, a value, or a key below it) adds the key to the parent.
    /// </summary>
    internal class JSONLazyCreator : JSONNode
    {
        readonly JSONNode m_Parent;
        readonly string m_Key;

        public JSONLazyCreator(JSONNode aParent, string aKey)
        {
            m_Parent = aParent;
            m_Key = aKey;
        }

        void Set(JSONNode aValue)
        {
            if ((object)m_Parent != null)
                m_Parent[m_Key] = aValue;
        }

        /// <summary>
        /// Only string keys chain from a missing node. This stub has no index override here, so a
        /// write through an index below a missing key is dropped, whereas SimpleJSON creates an
        /// array under that key.
        /// </summary>
        public override JSONNode this[string aKey]
        {
            get { return new JSONLazyCreator(this, aKey); }
            set
            {
                JSONClass obj = new JSONClass();
                obj[aKey] = value;
                Set(obj);
            }
        }

        public override string Value
        {
            get { return ""; }
            set { SetData(value, true); }
        }

        protected override void SetData(string aText, bool aQuoted)
        {
            Set(new JSONData(aText, aQuoted));
        }

        internal override bool IsMissing { get { return true; } }
    }
}
