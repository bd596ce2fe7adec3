// Stand-in for the SmartFox client library's BaseEvent and its listener delegate (library not available here).
using System.Collections;
using System.Text;

namespace Sfs2X.Core
{
    public delegate void EventListenerDelegate(BaseEvent evt);

    public class BaseEvent
    {
        public BaseEvent(string type, IDictionary args)
        {
            Type = type;
            Params = args ?? new Hashtable();
        }

        public BaseEvent(string type) : this(type, null)
        {
        }

        public string Type { get; set; }

        // A Hashtable: reading a missing key gives null.
        public IDictionary Params { get; set; }

        // The SmartFox client that dispatched the event.
        public object Target { get; set; }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder(Type).Append(" {");
            bool first = true;
            foreach (DictionaryEntry e in Params)
            {
                sb.Append(first ? " " : ", ").Append(e.Key).Append(": ").Append(e.Value);
                first = false;
            }
            return sb.Append(" }").ToString();
        }
    }
}
