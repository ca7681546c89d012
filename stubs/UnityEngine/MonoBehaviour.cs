// Stand-in for the Unity engine: MonoBehaviour, coroutines and the yield instructions.
using System.Collections;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Runs coroutines: StartCoroutine registers one in Engine.s_Coroutines and runs it to its
    /// first yield; Step resumes it once Ready sees its wait over.
    /// </summary>
    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator m_Routine;
        internal MonoBehaviour m_Owner;
        internal object m_Wait;
        internal int m_Frame;
        internal double m_Until;
        internal Coroutine m_Child;
        internal bool m_Done;

        internal bool Ready()
        {
            // Never ready in this stub, unlike Unity, which resumes these at frame end or after a
            // physics step.
            if (m_Wait is WaitForEndOfFrame || m_Wait is WaitForFixedUpdate) return false;
            if (m_Wait is Coroutine c) return c.m_Done;
            if (m_Wait is WWW w) return w.isDone;
            if (m_Wait is WaitForSeconds) return Time.s_Time + 1e-6 >= m_Until && m_Frame < Time.frameCount;
            return m_Frame < Time.frameCount;
        }

        internal void Step()
        {
            m_Wait = null;
            bool more;
            try { more = m_Routine.MoveNext(); }
            catch (System.Exception ex) { Engine.Errors.Add(ex); System.Console.Error.WriteLine(ex); more = false; }
            if (!more || m_Done) { Stop(); return; }
            m_Wait = m_Routine.Current;
            m_Frame = Time.frameCount;
            if (m_Wait is WaitForSeconds s) m_Until = Time.s_Time + s.m_Seconds;
            else if (m_Wait is IEnumerator e) m_Wait = m_Child = m_Owner.StartCoroutine(e);
        }

        internal void Stop()
        {
            m_Done = true;
            Engine.s_Coroutines.Remove(this);
            if (m_Child != null && !m_Child.m_Done) m_Child.Stop();
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_Routine = routine, m_Owner = this };
            Engine.s_Coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in Engine.s_Coroutines.ToArray()) if (c.m_Owner == this && c.m_Routine == routine) c.Stop();
        }

        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Engine.s_Coroutines.Where(x => ReferenceEquals(x.m_Owner, this)).ToArray()) c.Stop();
        }
    }
}
