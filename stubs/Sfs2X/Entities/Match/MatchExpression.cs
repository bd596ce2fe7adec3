// Stand-in for the SmartFox client library's match expressions (library not available here):
// "variable condition value" clauses chained with AND/OR, used to search rooms or users.
namespace Sfs2X.Entities.Match
{
    public class MatchExpression
    {
        /// <summary>
        /// The condition is a plain string here, where the library's constructor takes a matcher
        /// object such as a number or string match.
        /// </summary>
        public MatchExpression(string varName, string condition, object value)
        {
            VarName = varName;
            Condition = condition;
            Value = value;
        }

        public string VarName { get; private set; }

        public string Condition { get; private set; }

        public object Value { get; private set; }

        public string LogicOp { get; private set; }

        public MatchExpression Next { get; private set; }

        public MatchExpression And(string varName, string condition, object value)
        {
            return Chain("AND", new MatchExpression(varName, condition, value));
        }

        public MatchExpression Or(string varName, string condition, object value)
        {
            return Chain("OR", new MatchExpression(varName, condition, value));
        }

        private MatchExpression Chain(string op, MatchExpression next)
        {
            MatchExpression last = this;
            while (last.Next != null) last = last.Next;
            last.LogicOp = op;
            last.Next = next;
            return this;
        }

        public override string ToString()
        {
            string s = "(" + VarName + " " + Condition + " " + Value + ")";
            return Next == null ? s : s + " " + LogicOp + " " + Next;
        }
    }
}
