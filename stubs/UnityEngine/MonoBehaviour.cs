// Stand-in for Unity's engine: MonoBehaviour; the host runs the repeating invokes.
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        class RepeatingInvoke { public MonoBehaviour behaviour; public string method; public float next, rate; }

        static readonly List<RepeatingInvoke> invokes = new List<RepeatingInvoke>();

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new RepeatingInvoke { behaviour = this, method = methodName, next = Time.time + time, rate = repeatRate });
        }

        // The host's frame: calls each repeating invoke whose time has come.
        public static void RunRepeatingInvokes()
        {
            invokes.RemoveAll(i => !i.behaviour);
            foreach (RepeatingInvoke i in invokes.ToArray())
            {
                if (i.next > Time.time) continue;
                i.next += i.rate;
                i.behaviour.Call(i.method);
            }
        }
    }
}
